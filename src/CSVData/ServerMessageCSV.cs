/*
 * Loads the server message table once into a map from message id to its type and localization key,
 * and serves lookups from it. Instance builds the object and fills it on first use, and later
 * calls reuse the same map. Message text is resolved through Localization only when GetMessage is
 * called.
 */
using System.Collections.Generic;
using CSVData;
using UnityEngine;

namespace CSVData
{
    public class ServerMessageCSV
    {
        public enum MessageType
        {
            Message_Hint = 0,
            Message_Popup = 1,
        }

        public class MessageData
        {
            public int MessageId;
            public MessageType MessageType;
            public string MessageKey;

            /// <summary>
            /// Looks the key up on every call, so the text follows whatever localization is current
            /// at that moment.
            /// </summary>
            public string GetMessage()
            {
                return Localization.Get(MessageKey);
            }
        }

        private static ServerMessageCSV mInstance;
        public Dictionary<int, MessageData> mDic = new Dictionary<int, MessageData>();
        private string tableName = "ServerMessageCSV";

        private ServerMessageCSV()
        {
        }

        public static ServerMessageCSV Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ServerMessageCSV();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        void Load()
        {
            CSVTable table = CSVTableBundle.Load(tableName);
            foreach (CSVTable.RowData dr in table.Records)
            {
                MessageData data = new MessageData();
                // An unparsable Id becomes -1, and ids must be unique because Dictionary.Add
                // throws on a repeated key.
                data.MessageId = CastUtil.ParseInt(dr["Id"], -1);
                // The type column defaults to 0, which is Message_Hint; any other number is cast
                // as is, even one with no named member.
                data.MessageType = (MessageType)CastUtil.ParseInt(dr["type"], 0);
                data.MessageKey = dr["Text"];
                mDic.Add(data.MessageId, data);

            }
        }

        public MessageData GetMessageData(int messageId)
        {
            // An unknown id gives null, so callers must check the result.
            if (!mDic.ContainsKey(messageId))
                return null;
            return mDic[messageId];
        }
    }
}
