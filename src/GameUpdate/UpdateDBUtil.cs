/*
 * Keeps a SQLite table of installed update files and uses it to work out which files a new file
 * list requires. CheckDB opens the database on first use, creating the file and table if needed;
 * any exception there leaves mHelper null, and both public methods then skip database work.
 * UpdateFileInfo writes one row per file path. CalcUpdateFileList compares a downloaded list
 * against the table and the local disk, and returns the entries to fetch along with their total
 * byte size.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

using Util;


// 用数据库存储所有的文件信息
// 字段包括 文件名、MD5值、文件大小、更新标志
namespace GameUpdate {
    public class UpdateDBUtil {
        const string TableName = "FileInfo";
        /// <summary>
        /// AllTypes, AllComlumns and IsPrimaryKeys are read by position, so index 0 pairs FilePath
        /// with a text type as the primary key, index 1 pairs Hash with a text type, and so on. The
        /// three arrays must keep the same length and order.
        /// </summary>
        static readonly string[] AllTypes = {
                                           "text default null",
                                           "text default null",
                                           "int default 0",
                                           "int default 0",
                                       };
        static readonly string[] AllComlumns = {
                                            "FilePath",
                                            "Hash",
                                            "DownloadSize",
                                            "Type",
                                        };
        static readonly bool[] IsPrimaryKeys = {
                                         true,
                                         false,
                                         false,
                                         false
                                     };
        /// <summary>
        /// Order must match the values passed to UpdateValues: hash, size, type.
        /// </summary>
        static readonly string[] ValueComlumns = {
                                             "Hash",
                                             "DownloadSize",
                                             "Type",
                                         };
        static readonly string Key = "FilePath";

        static SQLiteHelper mHelper = null;

        static void CheckDB() {
            try {
                if (mHelper == null) {
                    // The database lives at the path computed for the Hash download type with the
                    // name "version".
                    string localDBFullPath = UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_Hash, "version");
                    string connString = LocalFullPathToConnString(localDBFullPath);

                    // The file and table are created only when the database file is absent; an
                    // existing file is opened as is.
                    if (!GameFileUtil.IsFileExist(localDBFullPath)) {
                        GameFileUtil.CreateDirByFilePath(localDBFullPath);
                        SQLiteHelper.CreateFile(localDBFullPath);
                        mHelper = new SQLiteHelper(connString);                        
                        SqliteDataReader reader = mHelper.CreateTable(TableName, AllComlumns, AllTypes, IsPrimaryKeys);
                    } else {
                        mHelper = new SQLiteHelper(connString);
                    }
                }
            }
            catch (Exception) {
            }
        }

        public static void UpdateFileInfo(string fileRelPath, string fileHash, int fileSize, int type) {
            CheckDB();
            if (mHelper == null) {
                return;
            }

            try {
                // Path and hash are escaped before being placed inside quotes in the SQL text.
                string safeRelPath = EscapeSqlValue(fileRelPath);
                string safeHash = EscapeSqlValue(fileHash);

                // 读取记录
                string sql = string.Format("select * from '{0}'", safeRelPath);
                SqliteDataReader reader = mHelper.ExecuteQuery(sql);

                // When the query returns no rows, a new row is inserted. Otherwise the Hash,
                // DownloadSize and Type columns of the row whose FilePath equals the path are
                // updated. Exceptions are caught and ignored.
                if (!reader.HasRows) {
                    SqliteDataReader insertReaer = mHelper.InsertValues(TableName, new string[]{
                        string.Format("'{0}'", safeRelPath),
                        string.Format("'{0}'", safeHash),
                        fileSize.ToString(),
                        type.ToString()
                    });
                }
                else {
                    SqliteDataReader updateReader = mHelper.UpdateValues(TableName, ValueComlumns, new string[]{
                        string.Format("'{0}'", safeHash),
                        fileSize.ToString(),
                        type.ToString()
                    }, Key, "=", string.Format("'{0}'", safeRelPath));
                }
            }
            catch (Exception) {
            }
        }

        public static void CalcUpdateFileList(byte[] listFileData, out List<FileInfo> list, out int size) {
            CheckDB();
            list = new List<FileInfo>();
            size = 0;

            // 解析所有的文件列表
            List<FileInfo> readFileInfoList = null;
            int version = 0;
            UpdateFileUtil.ParseFileInfoList(listFileData, out readFileInfoList,out version);
            Dictionary<string, FileInfo> writeFileInfoDic = new Dictionary<string, FileInfo>();
            foreach (FileInfo info in readFileInfoList) {
                // RelPath values in the list must be unique: Dictionary.Add throws on a duplicate,
                // and this step is outside any try block.
                writeFileInfoDic.Add(info.RelPath, info);
            }

            Dictionary<string, FileInfo> readFileInfoDic = new Dictionary<string, FileInfo>();
            // 遍历本地数据库
            if (mHelper != null) {
                try {
                    SqliteDataReader reader = mHelper.ReadFullTable(TableName);
                    while (reader.Read()) {
                        FileInfo info = new FileInfo();
                        info.RelPath = reader.GetString(reader.GetOrdinal(Key));
                        info.Hash = reader.GetString(reader.GetOrdinal("Hash"));
                        info.Size = reader.GetInt32(reader.GetOrdinal("DownloadSize"));
                        info.Type = (UpdateType)reader.GetInt32(reader.GetOrdinal("Type"));
                        // If the table holds the same path twice, the later row wins.
                        if (readFileInfoDic.ContainsKey(info.RelPath)) {
                            readFileInfoDic[info.RelPath] = info;
                        }
                        else {
                            readFileInfoDic.Add(info.RelPath, info);
                        }
                    }
                }
                catch (Exception) {
                }
            }

            foreach (var item in writeFileInfoDic) {
                // && binds tighter than ||, so Must entries are always checked, while Option
                // entries are checked only when the path is already in the table. Entries of any
                // other type are never added.
                if(item.Value.Type == UpdateType.E_UpdateType_Must || item.Value.Type == UpdateType.E_UpdateType_Option && readFileInfoDic.ContainsKey(item.Key)) {
                    // A file missing on disk is queued regardless of its recorded hash.
                    if (!GameFileUtil.IsFileExist(UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_Normal, item.Key))) {
                        list.Add(item.Value);
                        size += item.Value.Size;
                        continue;
                    }

                    if (readFileInfoDic.ContainsKey(item.Key)) {
                        // A file present on disk is queued when the list hash differs from the
                        // recorded one, or when no row exists. For example, two such files of 100
                        // and 250 bytes give a size of 350.
                        if (item.Value.Hash.CompareTo(readFileInfoDic[item.Key].Hash) != 0) {
                            list.Add(item.Value);
                            size += item.Value.Size;
                        }
                    }
                    else {
                        list.Add(item.Value);
                        size += item.Value.Size;
                    }
                }
            }
        }

        static string LocalFullPathToConnString(string localFullPath) {
            // Builds the connection string, e.g. /data/version becomes URI=file:/data/version.
            return "URI=file:" + localFullPath;
        }

        // 转义SQL字符串中的单引号
        static string EscapeSqlValue(string value) {
            // Doubles each single quote, so it's becomes it''s; null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
