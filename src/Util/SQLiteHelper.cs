/*
 * Wraps one SQLite connection that stays open for the helper's life and builds CREATE, INSERT,
 * UPDATE and SELECT statements by joining table and column names into the SQL text. Values given
 * to InsertValues and UpdateValues become parameters @p0, @p1 and so on, each turned by Value from
 * a literal string into text or a long. Every statement runs through Execute, which hands back the
 * reader without closing it.
 */
using System.IO;
using Microsoft.Data.Sqlite;

namespace Util
{
    /// <summary>
    /// One open SQLite database and the statements the update code runs on it. Table and column
    /// names come from the code; the values it hands over as SQL literals ('text' or numbers) are
    /// bound as parameters.
    /// </summary>
    public class SQLiteHelper
    {
        private readonly SqliteConnection mConnection;

        /// <summary>
        /// connString is "URI=file:" followed by the database file's path.
        /// </summary>
        public SQLiteHelper(string connString)
        {
            // Strips the "URI=file:" prefix so only the path goes into DataSource; a string
            // without the prefix is taken whole as the path.
            string path = connString.StartsWith("URI=file:") ? connString.Substring("URI=file:".Length) : connString;
            mConnection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
            mConnection.Open();
        }

        public static void CreateFile(string path)
        {
            // Disposing the stream at once leaves an empty file; File.Create truncates a file that
            // already exists.
            File.Create(path).Dispose();
        }

        public SqliteDataReader CreateTable(string tableName, string[] columns, string[] types, bool[] primaryKeys)
        {
            string sql = "CREATE TABLE " + tableName + " (";
            string keys = string.Empty;
            for (int i = 0; i < columns.Length; i++)
            {
                sql += (i > 0 ? ", " : string.Empty) + columns[i] + " " + types[i];
                if (primaryKeys[i])
                {
                    // Gathers every flagged column, so flagging id and name gives PRIMARY KEY (id,
                    // name); types and primaryKeys need at least as many entries as columns.
                    keys += (keys.Length > 0 ? ", " : string.Empty) + columns[i];
                }
            }
            if (keys.Length > 0)
            {
                sql += ", PRIMARY KEY (" + keys + ")";
            }
            return Execute(sql + ")", null);
        }

        public SqliteDataReader ExecuteQuery(string sql)
        {
            return Execute(sql, null);
        }

        public SqliteDataReader InsertValues(string tableName, string[] values)
        {
            string sql = "INSERT INTO " + tableName + " VALUES (";
            for (int i = 0; i < values.Length; i++)
            {
                sql += (i > 0 ? ", " : string.Empty) + "@p" + i;
            }
            return Execute(sql + ")", values);
        }

        public SqliteDataReader UpdateValues(string tableName, string[] columns, string[] values, string key, string op, string keyValue)
        {
            string sql = "UPDATE " + tableName + " SET ";
            for (int i = 0; i < columns.Length; i++)
            {
                sql += (i > 0 ? ", " : string.Empty) + columns[i] + " = @p" + i;
            }
            // The key value is bound as the last parameter: with two values the WHERE compares key
            // with @p2.
            string[] all = new string[values.Length + 1];
            values.CopyTo(all, 0);
            all[values.Length] = keyValue;
            return Execute(sql + " WHERE " + key + " " + op + " @p" + values.Length, all);
        }

        public SqliteDataReader ReadFullTable(string tableName)
        {
            return Execute("SELECT * FROM " + tableName, null);
        }

        private SqliteDataReader Execute(string sql, string[] literals)
        {
            SqliteCommand command = mConnection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; literals != null && i < literals.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, Value(literals[i]));
            }
            return command.ExecuteReader();
        }

        /// <summary>
        /// The value of an SQL literal: 'text' (with '' for a quote) or a number.
        /// </summary>
        private static object Value(string literal)
        {
            // 'it''s' is bound as the text it's and 42 as the long 42; anything else, such as 4.5
            // or an unquoted word, is bound as its raw string.
            if (literal.Length >= 2 && literal[0] == '\'' && literal[literal.Length - 1] == '\'')
            {
                return literal.Substring(1, literal.Length - 2).Replace("''", "'");
            }
            long number;
            return long.TryParse(literal, out number) ? number : literal;
        }
    }
}
