/*
 * Turns server error codes into text for the player. The code is looked up in the server message
 * table, and its message is shown as a popup or a hint according to the row's type. Unknown codes
 * fall back to showing the numeric code as a hint.
 */
using UISystem;
using CSVData;
using Gameplay;


public class ServerMessageHandler
{

    //只返回纯信息文本
    public static string GetMessageContent(EErrorCode code)
    {
        ServerMessageCSV.MessageData data = ServerMessageCSV.Instance.GetMessageData((int)code);
        if (data != null)
        {
            return data.GetMessage();
        }
        // Falls back to the code's number as text, e.g. 1001 becomes "1001".
        return GetDefaultMessageContent(code);
    }

    //根据具体code处理message
    public static void HandleMessage(EErrorCode code)
    {
        ServerMessageCSV.MessageData data  = ServerMessageCSV.Instance.GetMessageData((int)code);
        if (data == null)
        {
            string defaultMsg = GetDefaultMessageContent(code);
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(defaultMsg);
            return;
        }
        HandleMessageByType(data.GetMessage(), data.MessageType);
    }

    //根据消息类型处理message
    private static void HandleMessageByType(string msg, CSVData.ServerMessageCSV.MessageType type)
    {
        // Message types other than popup and hint are not displayed.
        if (type == ServerMessageCSV.MessageType.Message_Popup)
        {
            Gameplay.MessageBox.Show(
                new Gameplay.MessageBox.Event(msg, null, null, string.Empty)
                );
        }
        else if (type == ServerMessageCSV.MessageType.Message_Hint)
        {
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(msg);
        }
    }

    private static string GetDefaultMessageContent(EErrorCode code)
    {
        string msg = string.Empty;
        msg = ((int)code).ToString();
        return msg;

    }
}
