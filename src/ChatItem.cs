/*
 * Lays out one chat message as a row of text labels and face sprites under SymbolParent, with
 * name, portrait, VIP icon and backgrounds around it. SetData fixes the order of work. Reset
 * returns pooled widgets and moves the pen back to the start. SetUserInfo fills the name label and
 * stores its text. ParseSymbol splits that name plus the message into text and face segments, and
 * InstantiateSymbol places each segment. Text and faces move a shared pen (positionX, positionY)
 * and step down by cellHeight on each wrap, growing both backgrounds; labels and sprites are
 * reused through pools.
 */
using System;
using System.Text;
using CSVData;
using UISystem;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public partial class ChatItem : MonoBehaviour
{
	/// <summary>
	/// Help-defence button parts, set by SetUserInfo only when the message has a nonzero ShipId.
	/// </summary>
	public UILabel helpDefenceBtnLabel;
	public BoxCollider helpDefenceBtnCollider;
	public UISprite helpDefenceBtnSprite;

    public UnityEngine.GameObject SymbolParent;
    public UnityEngine.GameObject LabelPrefab;
    public UnityEngine.GameObject SpritePrefab;
    /// <summary>
    /// The two backgrounds are always resized together; SetUserInfo shows NotVipBackGround only for
    /// a VIP level of 0 or below.
    /// </summary>
    public UISprite VipBackGround;
    public UISprite NotVipBackGround;
    public UnityEngine.GameObject Pop;
    public UnityEngine.GameObject OtherInfo;
    public UnityEngine.GameObject SelfInfo;    
    /// <summary>
    /// Indexed 0 or 1 by which side of the talk the message is on, as chosen in SetUserInfo.
    /// </summary>
    public UILabel[] NameLabel;        
    public UISprite[] Portraits;
    public UISprite[] VipIcon;
	/// <summary>
	/// Right edge used only for face wrapping in CreateFace; text wrapping in CreateTextLabel uses
	/// a fixed 338 instead.
	/// </summary>
	public int MaxLineWidth = 338;

    /// <summary>
    /// Height of one line: each wrap moves the pen down by this amount and grows both backgrounds
    /// by it.
    /// </summary>
    public int cellHeight = 37;
    public int StartPosInPixel_X;
    public int StartPosInPixel_Y;
    public int PopTopRight_X;
    public int PopTopRight_Y;
    /// <summary>
    /// labelPool and spritePool hold free widgets, while usingLabels and usingSprites hold the ones
    /// placed for the current message; Reset moves every used widget back to its pool.
    /// </summary>
    private System.Collections.Generic.List<UILabel> labelPool = new System.Collections.Generic.List<UILabel>();
    private List<UILabel> usingLabels = new List<UILabel>();
    private System.Collections.Generic.List<UISprite> spritePool = new System.Collections.Generic.List<UISprite>();
    private List<UISprite> usingSprites = new List<UISprite>();
    private int curLinePosition;

    /// <summary>
    /// Pen position in SymbolParent's local pixels; each widget is placed at (positionX, positionY
    /// - 3) and then moves positionX right by its width.
    /// </summary>
    private int positionX = 0;
    private int positionY = 0;

    //名字
    private string TempName = "";
    /// <summary>
    /// Message being shown; SetData sets it first, and the other layout methods read it.
    /// </summary>
    public CharacterChatData.Message mMsg;
    public UILabel chatTypeName;
    /// <summary>
    /// One parsed segment: raw text for Text, or the matched face code for Face.
    /// </summary>
    public class LabelType
    {
        public string info;
        public InfoType type;

        public LabelType(string text, InfoType tp)
        {
            info = text;
            type = tp;
        }
    }

    public enum InfoType
    {
        Text,
        Face,
    }

    /// <summary>
    /// Static, so every ChatItem instance shares this one segment list; Reset clears it, and
    /// SetData fills and uses it within a single call.
    /// </summary>
    private static List<LabelType> typeList = new List<LabelType> { };
    /// <summary>
    /// count tallies the continuation lines of the current text segment and is zeroed for each
    /// segment; index is the side slot chosen in SetUserInfo.
    /// </summary>
    int count;
    int index;

    /// <summary>
    /// Places every segment in parse order, then sizes the backgrounds from the measured content.
    /// </summary>
    void InstantiateSymbol()
    {
        foreach (LabelType typeLabel in typeList)
        {
            InfoType tp = typeLabel.type;
            switch (tp)
            {
                case InfoType.Text:
                    count = 0;
                    CreateTextLabel(typeLabel.info);
                    break;

                case InfoType.Face:
                    CreateFace(typeLabel.info);
                    break;
            }
        }

        // Example: content 200 pixels wide gives the VIP background a width of 256 and the other
        // background 249.
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(this.SymbolParent.transform);
        float width = (bound.max.x - bound.min.x);
        VipBackGround.width = (int)(width + 56);
        NotVipBackGround.width = (int)(width + 49);
    }

    /// <summary>
    /// Splits the message into text and face segments, in order, into typeList; at each place the
    /// longest face code of the chat face table that starts there is taken as a face.
    /// </summary>
    void ParseSymbol(string text)
    {
        // Longest-match scan: at each index every code is tried. A code matches only if it fits
        // fully before the end of text, since CompareOrdinal compares the shorter remainder and
        // reports a difference. At equal length, the code listed first wins. Example with codes ab
        // and abc: text xabcd gives Text x, Face abc, Text d.
        List<string> codes = ChatFaceCsv.Instance.GetChatFaceCodes();
        StringBuilder pending = new StringBuilder();
        int i = 0;
        while (i < text.Length)
        {
            string face = null;
            foreach (string code in codes)
            {
                if (!string.IsNullOrEmpty(code) && string.CompareOrdinal(text, i, code, 0, code.Length) == 0 && (face == null || code.Length > face.Length))
                {
                    face = code;
                }
            }
            // Characters that start no code collect in pending until the next face or the end of
            // the text.
            if (face == null)
            {
                pending.Append(text[i]);
                i++;
                continue;
            }
            // A face flushes the pending text first, so the segments keep the message's order.
            if (pending.Length > 0)
            {
                typeList.Add(new LabelType(pending.ToString(), InfoType.Text));
                pending.Length = 0;
            }
            typeList.Add(new LabelType(face, InfoType.Face));
            i += face.Length;
        }
        if (pending.Length > 0)
        {
            typeList.Add(new LabelType(pending.ToString(), InfoType.Text));
        }
    }

    /// <summary>
    /// Skips the request for the player's own messages, matched by character name rather than by
    /// cid.
    /// </summary>
    public void FindFriend()
    {
        if (GameContext.GetArchive().CharName != mMsg.SenderName)
        {
            ChatRequester.RequestFriendByName(mMsg.SenderName);
        }
    }



    /// <summary>
    /// Must run before parsing, because it empties the shared typeList and puts the pen back at the
    /// start, one cell high and zero wide.
    /// </summary>
    void Reset()
    {
        positionX = StartPosInPixel_X;
        positionY = StartPosInPixel_Y;

        VipBackGround.height = cellHeight;
        VipBackGround.width = 0;


        NotVipBackGround.height = cellHeight;
        NotVipBackGround.width = 0;

        int num = mMsg.IsMyTalk() ? 0 : 1;
        // Positions Pop against the name label's current text; SetUserInfo repositions it in most
        // branches after the name changes.
        ControlPopPosition(NameLabel[num], Pop);

        typeList.Clear();

        // Moves each in-use widget back to its pool and hides it; CreateTextLabel and CreateFace
        // later take from index 0 of the pool.
        while (usingLabels.Count > 0)
        {
            var label = usingLabels[0];
            usingLabels.Remove(label);
            labelPool.Add(label);
            label.gameObject.SetActive(false);
        }
        while (usingSprites.Count > 0)
        {
            var sprite = usingSprites[0];
            usingSprites.Remove(sprite);
            spritePool.Add(sprite);
            sprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Places one text segment and wraps by recursion. It finds the first break, shows the part
    /// before it on this label, and hands the rest, with the chat-type colour tag reapplied, to a
    /// new call one line lower.
    /// </summary>
    void CreateTextLabel(string info)
    {
        UILabel label;
        if (labelPool.Count > 0)
        {
            label = labelPool[0];
            labelPool.Remove(label);
        }
        else
        {
            GameObject obj = GameObject.Instantiate(LabelPrefab);
            label = obj.GetComponent<UILabel>();
            label.transform.parent = SymbolParent.transform;
        }

        // Writes NGUI's shared static text settings before the measuring loop below.
        NGUIText.fontSize = label.fontSize;
        NGUIText.finalSize = label.fontSize;
        NGUIText.dynamicFont = label.trueTypeFont;
        NGUIText.regionWidth = 338;
        NGUIText.maxLines = 5;
        NGUIText.regionHeight = 30;

        //解析的字符串
        string txt = string.Empty;
        //完成解析的字符串
        string resultTxt = string.Empty;
        StringBuilder stringBuilder = new StringBuilder();

        // label.text gets the text built so far before the current character is added, so the
        // measured width lags one character. The first time the width reaches 338, a single
        // newline is inserted; later ones are skipped because txt already holds one. Example: if
        // 30 characters reach 338 pixels, the newline goes before the 31st character.
        for (int i = 0; i < info.Length; i++)
        {
            label.text = txt;

            if (label.width >= 338)
            {
                if (!txt.Contains("\n"))
                {
                    stringBuilder.Append('\n');
                }
            }
            stringBuilder.Append(info[i]);
            txt = stringBuilder.ToString();
        }

        int carriageReturnPos = txt.IndexOf("\n");
        // A break at index 0 is not split: the whole text, newline included, stays on this label
        // and nothing recurses.
        if (carriageReturnPos > 0)
        {
            resultTxt = txt.Substring(0, carriageReturnPos);
        }
        else
        {
            resultTxt = txt;
        }

        // The localized system-info text is drawn red; everything else takes the prefab's colour,
        // because a pooled label would otherwise keep the colour of its earlier use.
        if (info == StaticText.LoadString(StaticText.TextType.V1520_CHAT_SYSTEM_INFO))
        {
            label.color = Color.red;
        }
        else
        {
            label.color = LabelPrefab.GetComponent<UILabel>().color;
        }

        // Uses the same 3-pixel downward offset as CreateFace.
        label.gameObject.transform.localPosition = new UnityEngine.Vector3(positionX, positionY - 3, 0f);
        label.transform.localScale = UnityEngine.Vector3.one;
        label.text = resultTxt;
        label.gameObject.SetActive(true);
        positionX += label.width;
        usingLabels.Add(label);

        // When a wrap happened, what remains starts with the inserted newline.
        txt = txt.Remove(0, resultTxt.Length);

        if (txt.Length > 0)
        {
            count = count + 1;
            // Continuation lines start left of StartPosInPixel_X by the width of the name label at
            // the opposite index (1 for the player's own messages).
            positionX = StartPosInPixel_X - (int)GetLabelWidth(NameLabel[mMsg.IsMyTalk() ? 1 : 0]);
            positionY = positionY - cellHeight;

            VipBackGround.height = VipBackGround.height + cellHeight;
            NotVipBackGround.height = NotVipBackGround.height + cellHeight;

            //去掉换行回归
            txt = txt.Replace("\n", string.Empty);
            // A new label does not inherit colour tags from the previous one, so the type colour
            // is reopened before the rest and closed after it.
            CreateTextLabel(this.ColorByChatType(mMsg.ChatType) + txt + "[-]");
            return;
        }
    }

    /// <summary>
    /// Places one face sprite for its code and wraps to a new line when its right edge would pass
    /// MaxLineWidth. A wrapped face starts at StartPosInPixel_X, without the name-width shift that
    /// text lines get. Example: pen at 320, a 30-wide face and MaxLineWidth 338 give 350, so the
    /// face moves down a cell.
    /// </summary>
    void CreateFace(string info)
    {
        UISprite face;
        if (spritePool.Count > 0)
        {
            face = spritePool[0];
            spritePool.Remove(face);
        }
        else
        {
            GameObject obj = GameObject.Instantiate(SpritePrefab);
            obj.SetActive(true);
            face = obj.GetComponent<UISprite>();
            obj.transform.parent = SymbolParent.transform;
            obj.transform.localScale = UnityEngine.Vector3.one;
        }
        face.gameObject.SetActive(true);

        UITools.FillSprite(face, ChatFaceCsv.Instance.GetChatFaceFullName(info));


        if (MaxLineWidth < positionX + face.width)
        {
            positionX = StartPosInPixel_X;
            positionY = positionY - cellHeight;

            VipBackGround.height = VipBackGround.height + cellHeight;
            NotVipBackGround.height = NotVipBackGround.height + cellHeight;
        }

        face.transform.localPosition = new UnityEngine.Vector3(positionX, (positionY - 3), 0f);
        positionX += face.width;
        usingSprites.Add(face);
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="msg">Message.</param>
    public void SetData(CharacterChatData.Message msg)
    {
        // Order matters: Reset clears typeList, SetUserInfo must set TempName before ParseSymbol
        // reads it, and InstantiateSymbol consumes what ParseSymbol built. The name is parsed
        // together with the message, so the first text segment shows both on one label.
        mMsg = msg;
        Reset();
        SetUserInfo();
        ParseSymbol(TempName + mMsg.Text);
        InstantiateSymbol();
    }

    /// <summary>
    /// 根据聊天类型获得名字
    /// </summary>
    /// <returns>The name by chat type.</returns>
    /// <param name="type">Type.</param>
    public string GetNameByChatType(EChatType type)
    {
        // Returns the localized channel name in brackets; any other type, including speaker, gives
        // an empty string.
        switch (type)
        {
            case EChatType.CHAT_TYPE_WORLD:
                return "[" + StaticText.LoadString(StaticText.TextType.V1553_CHAT_WORLD_NAME) + "]";

            case EChatType.CHAT_TYPE_GUILD:
                return "[" + StaticText.LoadString(StaticText.TextType.V1569_CHAT_UNION_NAME) + "]";

            case EChatType.CHAT_TYPE_TEAM:
                return "[" + StaticText.LoadString(StaticText.TextType.V1585_CHAT_TEAM_BTNNAME) + "]";

            default:
                return string.Empty;
        }
    }

    public Color32 SelectByChatType(EChatType type)
    {
        // Uses the same RGB values as the tags in ColorByChatType; change both together so the
        // channel name and the message colours match.
        switch (type)
        {
            case EChatType.CHAT_TYPE_WORLD:
                return new UnityEngine.Color32(0x51, 0xAC, 0xFF, 255);

            case EChatType.CHAT_TYPE_GUILD:
                return new UnityEngine.Color32(0x49, 0xFF, 0xE3, 255);

            case EChatType.CHAT_TYPE_TEAM:
                return new UnityEngine.Color32(0xFF, 0xD8, 0x00, 255);

            default:
                return new UnityEngine.Color32(0xFF, 0xFF, 0xFF, 255);
        }
    }

    public string ColorByChatType(EChatType type)
    {
        // Returns NGUI colour tags that stay open; callers close them with [-] or leave them open
        // so the text that follows takes the colour.
        switch (type)
        {
            case EChatType.CHAT_TYPE_WORLD:
                return "[51ACFF]";

            case EChatType.CHAT_TYPE_GUILD:
                return "[49FFE3]";

            case EChatType.CHAT_TYPE_TEAM:
                return "[FFD800]";

            default:
                return "[FFFFFF]";
        }
    }

    /// <summary>
    /// Sets the user info.
    /// </summary>
    void SetUserInfo()
    {
        // Only an exactly empty helpDefenceBtnInfo disables the button and shows the localized
        // default label; any other value becomes the button text.
        if (mMsg.ShipId != 0)
        {

            if(mMsg.helpDefenceBtnInfo != string.Empty){

                helpDefenceBtnLabel.text = mMsg.helpDefenceBtnInfo;
                helpDefenceBtnCollider.enabled = true;
                UITools.FillSprite(helpDefenceBtnSprite, "LaunchBattle_g");    
            } else {
                helpDefenceBtnLabel.text = StaticText.LoadString(StaticText.TextType.V4554_TEXT_EXPEDITION_HELP_BUTTON_LABEL);
                helpDefenceBtnCollider.enabled = false;
                UITools.FillSprite(helpDefenceBtnSprite, "Cloudy_new"); 
            }
        }

        // Index 1 picks the self-side widgets and 0 the other-side ones. NameLabel is indexed the
        // opposite way in Reset.
        index = mMsg.IsMyTalk() ? 1 : 0;

        SelfInfo.SetActive(mMsg.IsMyTalk());
        OtherInfo.SetActive((mMsg.IsMyTalk() ? 1 : 0) == 0);        

        chatTypeName.text = GetNameByChatType(mMsg.ChatType);
        chatTypeName.color = SelectByChatType(mMsg.ChatType);

        UITools.FillSprite(Portraits[index], string.Empty);
        // A VIP level above 0 hides the non-VIP background; VipBackGround itself is not toggled
        // here.
        if (mMsg.mVipLevel > 0)
        {
            NotVipBackGround.gameObject.SetActive(false);
        }
        else
        {
            NotVipBackGround.gameObject.SetActive(true);
        }

        // A level of -1 means it is not known yet. A command holding the icon and cid is
        // registered with the archive, the level is requested, and the icon stays hidden
        // meanwhile. Any other level of 0 or below simply hides the icon.
        if (mMsg.mVipLevel != -1)
        {
            if (mMsg.mVipLevel > 0)
            {
                VipIcon[index].gameObject.SetActive(true);
                CharVip.VipInfo vipInfo = CharVip.Instance.GetVIPInfoByVipLevel(mMsg.mVipLevel);
                UISystem.UITools.FillSprite(VipIcon[index], vipInfo.Icon);
            }
            else
            {
                VipIcon[index].gameObject.SetActive(false);
            }

        }
        else
        {
            CharacterChatData.chatItemVipLevelCommond vcommond = new CharacterChatData.chatItemVipLevelCommond();
            vcommond.VipIcon = VipIcon[index];
            vcommond.cid = mMsg.Cid;
            GameContext.GetArchive().RegisterVipLevelChatCommand(vcommond);

            GameContext.GetArchive().isContainsCid(mMsg.Cid);

            ChatRequester.RequestVipLevel(mMsg.Cid);
            VipIcon[index].gameObject.SetActive(false);
        }
        
        // Speaker messages name both sides. Own message: centre text, the recipient in [99C8FF],
        // then the type colour. Others' message: the sender in white, followed by the to-player
        // text naming the centre.
        if (mMsg.ChatType == EChatType.CHAT_TYPE_SPEAKER)
        {
            if (mMsg.IsMyTalk())
            {
                string sendName = mMsg.ToName;
                // With no recipient name, a command for the recipient cid, holding NameLabel and
                // Pop, runs ChangeSelfName and is registered with the archive. The shown name
                // comes from the archive by cid, or from the private-chat input when the chat
                // panel filter is private.
                if (sendName == string.Empty)
                {
                    
                    CharacterChatData.chatItemCommond cmmand = new CharacterChatData.chatItemCommond();
                    cmmand.cid = mMsg.ToCid;
                    cmmand.selfToName = NameLabel[index];
                    cmmand.popGameObject = Pop;
                    cmmand.ChangeSelfName();
                    GameContext.GetArchive().RegisterChatItemCommand(cmmand);
                    
                    sendName = GameContext.GetArchive().getNameByCid(mMsg.ToCid);
                    if (BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().CheckFilter == ChatPanel.CheckType.EPrivat)
                    {
                        sendName = BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().GetBhvr().PrivateCidInput.value;
                    }
                }

                string colorStr = "[99C8FF]" + sendName + "[-]" + ColorByChatType(mMsg.ChatType);
                string content = string.Format(StaticText.LoadString(StaticText.TextType.V1616_CHAT_TO_PLAYER), colorStr);
                NameLabel[index].text = "[FFFFFF]" + StaticText.LoadString(StaticText.TextType.V1552_CHAT_CENTER) + "[-]" + ColorByChatType(mMsg.ChatType) + content;
                ControlPopPosition(NameLabel[index], Pop);
            }
            else
            {
                string content = "[FFFFFF]" + mMsg.SenderName + "[-]";
                string toMe = ColorByChatType(mMsg.ChatType) + string.Format(StaticText.LoadString(StaticText.TextType.V1616_CHAT_TO_PLAYER), "[FFFFFF]" + StaticText.LoadString(StaticText.TextType.V1552_CHAT_CENTER) + "[-]");

                NameLabel[index].text = content + toMe;
                ControlPopPosition(NameLabel[index], Pop);
            }
        }
        else if (mMsg.ShipId != 0)
        {
            string commonSendName = mMsg.SenderName;
            // With an empty sender name, a command holding NameLabel and Pop is registered
            // instead, and neither the label text nor Pop is set here, so TempName below takes
            // whatever text the label already has.
            if (commonSendName == string.Empty)
            {
                CharacterChatData.chatItemCommond cmmand = new CharacterChatData.chatItemCommond();
                cmmand.cid = mMsg.Cid;
                cmmand.commonSenderName = NameLabel[index];
                cmmand.popGameObject = Pop;
                GameContext.GetArchive().RegisterChatItemCommonCommand(cmmand);
            }
            else
            {
                NameLabel[index].text = mMsg.SenderName + "[-]";
                ControlPopPosition(NameLabel[index], Pop);
            }
        }
        else
        {
            // Ends with an open type colour tag, so the message text parsed after TempName takes
            // the channel colour.
            NameLabel[index].text = "[FFFFFF]" + mMsg.SenderName + "[-]" + ColorByChatType(mMsg.ChatType);
            ControlPopPosition(NameLabel[index], Pop);
        }

        // SetData reads this through ParseSymbol, after this method returns.
        TempName = NameLabel[index].text;
    }

    /// <summary>
    /// Puts Pop just right of the name label, at the label's x plus its measured width, with Pop's
    /// first child at x 6. Assigning transform.parent keeps the world position, so the zero set
    /// first holds exactly only when Pop's parent does not change. Example: a label at x 10 that is
    /// 80 wide, with the same parent, puts Pop at x 90.
    /// </summary>
    public static void ControlPopPosition(UILabel namelabel, GameObject Pop)
    {
        Pop.transform.localPosition = UnityEngine.Vector3.zero;
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(namelabel.transform);
        float width = (bound.max.x - bound.min.x);
        Pop.transform.parent = namelabel.transform.parent;
        Pop.transform.GetChild(0).localPosition = new UnityEngine.Vector3(6, 0, 0);
        Pop.transform.localPosition += new UnityEngine.Vector3(namelabel.transform.localPosition.x + width, 0, 0);
    }

    /// <summary>
    /// Returns the width of the label and its child widgets, from NGUI bounds relative to the
    /// label's own transform.
    /// </summary>
    public float GetLabelWidth(UILabel label)
    {
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(label.transform);
        float width = (bound.max.x - bound.min.x);
        return width;

    }

    public void Start()
    {
    }
}
