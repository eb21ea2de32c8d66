using System.Collections.Generic;

/// <summary>
/// The chat faces: table "chat_face", one row per face with the face's code as written in a chat
/// message (column "Code") and the full name of its sprite (column "SpriteName").
/// </summary>
public class ChatFaceCsv
{
    private static ChatFaceCsv mInstance;
    private Dictionary<string, string> mSprites = new Dictionary<string, string>();
    private List<string> mCodes = new List<string>();

    public static ChatFaceCsv Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ChatFaceCsv();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    private void Load()
    {
        CSVTable table = CSVTableBundle.Load("chat_face");
        foreach (CSVTable.RowData row in table.Records)
        {
            // The first row of a code wins.
            if (!mSprites.ContainsKey(row["Code"]))
            {
                mSprites.Add(row["Code"], row["SpriteName"]);
                mCodes.Add(row["Code"]);
            }
        }
    }

    /// <summary>
    /// The sprite name of a face code; empty when the code is unknown.
    /// </summary>
    public string GetChatFaceFullName(string code)
    {
        string sprite;
        return code != null && mSprites.TryGetValue(code, out sprite) ? sprite : string.Empty;
    }

    /// <summary>
    /// The face codes, in table order, that a chat message may hold.
    /// </summary>
    public List<string> GetChatFaceCodes()
    {
        return mCodes;
    }
}
