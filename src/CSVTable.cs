using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One CSV table of the data bundle. The asset keeps the file's text; the first line (after an
/// optional line starting with "***") names the columns, every further line is a row, and rows are
/// keyed by the integer in their first column. Cells may be quoted ("a, b" and "" for a quote).
/// </summary>
public class CSVTable : ScriptableObject
{
    /// <summary>
    /// One row: cells by column name or by column index. A column the table lacks reads as null.
    /// </summary>
    public class RowData
    {
        private readonly CSVTable mTable;
        private readonly string[] mCells;

        internal RowData(CSVTable table, string[] cells)
        {
            mTable = table;
            mCells = cells;
        }

        public string this[string column]
        {
            get
            {
                int index;
                return mTable.mColumns.TryGetValue(column, out index) ? this[index] : null;
            }
        }

        public string this[int column]
        {
            get { return column >= 0 && column < mCells.Length ? mCells[column] : null; }
        }
    }

    [SerializeField] private string text;

    private Dictionary<string, int> mColumns;
    private List<RowData> mRecords;
    private Dictionary<int, RowData> mRows;

    /// <summary>All rows, in file order.</summary>
    public List<RowData> records
    {
        get
        {
            Parse();
            return mRecords;
        }
    }

    public IEnumerable<RowData> Records { get { return records; } }

    /// <summary>The row whose first column holds this key; null when there is none.</summary>
    public RowData this[int key]
    {
        get
        {
            Parse();
            RowData row;
            return mRows.TryGetValue(key, out row) ? row : null;
        }
    }

    public bool IsExistKey(int key)
    {
        Parse();
        return mRows.ContainsKey(key);
    }

    public bool IsExistKey<T>(T key)
    {
        return IsExistKey(Convert.ToInt32(key));
    }

    private void Parse()
    {
        if (mRecords != null) return;
        mColumns = new Dictionary<string, int>();
        mRecords = new List<RowData>();
        mRows = new Dictionary<int, RowData>();
        string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
        int first = lines.Length > 0 && lines[0].StartsWith("***") ? 1 : 0;
        if (first >= lines.Length) return;
        string[] header = SplitLine(lines[first]);
        for (int i = 0; i < header.Length; i++)
        {
            if (!mColumns.ContainsKey(header[i])) mColumns.Add(header[i], i);
        }
        for (int i = first + 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;
            RowData row = new RowData(this, SplitLine(lines[i]));
            mRecords.Add(row);
            int key;
            if (int.TryParse(row[0], out key) && !mRows.ContainsKey(key)) mRows.Add(key, row);
        }
    }

    private static string[] SplitLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else cell.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(cell.ToString()); cell.Length = 0; }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells.ToArray();
    }
}
