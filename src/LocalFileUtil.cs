using System.Collections.Generic;
using System.IO;
using Gameplay;
using UnityEngine;

/// <summary>
/// Small files the client keeps under persistentDataPath: the stored accounts, one per line
/// (name, password, account system, guest flag, timestamp, separated by tabs), and lockout
/// records (ticks and remaining tries).
/// </summary>
public static class LocalFileUtil
{
    private const string AccountFileName = "accounts.txt";

    private static string AccountFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, AccountFileName); }
    }

    public static List<UserAccount> ReadAccountFromFile()
    {
        List<UserAccount> accounts = new List<UserAccount>();
        if (!File.Exists(AccountFilePath))
        {
            return accounts;
        }
        foreach (string line in File.ReadAllLines(AccountFilePath))
        {
            string[] parts = line.Split('\t');
            if (parts.Length < 5)
            {
                continue;
            }
            UserAccount account = new UserAccount();
            account.UserName = parts[0];
            account.Password = parts[1];
            account.ASType = (EAccountSystemType)CastUtil.ParseInt(parts[2]);
            account.IsGuest = parts[3] == "1";
            long timestamp;
            long.TryParse(parts[4], out timestamp);
            account.Timestamp = timestamp;
            accounts.Add(account);
        }
        return accounts;
    }

    public static void WriteAccountsToFile(List<UserAccount> accounts)
    {
        List<string> lines = new List<string>();
        foreach (UserAccount account in accounts)
        {
            lines.Add(string.Join("\t", new string[] { account.UserName, account.Password, ((int)account.ASType).ToString(), account.IsGuest ? "1" : "0", account.Timestamp.ToString() }));
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(AccountFilePath, lines.ToArray());
    }

    /// <summary>
    /// Stores a lockout: the time it ends and the tries left.
    /// </summary>
    public static void WriteLockTimeTicksToFile(int tries, long ticks, string directory, string fileName)
    {
        Directory.CreateDirectory(directory);
        File.WriteAllLines(Path.Combine(directory, fileName), new string[] { ticks.ToString(), tries.ToString() });
    }

    /// <summary>
    /// Reads a lockout as { ticks, tries }; { 0, 0 } when none is stored.
    /// </summary>
    public static long[] ReadLockTimeTicks(string directory, string fileName)
    {
        long[] values = new long[2];
        string path = Path.Combine(directory, fileName);
        if (!File.Exists(path))
        {
            return values;
        }
        string[] lines = File.ReadAllLines(path);
        for (int i = 0; i < values.Length && i < lines.Length; i++)
        {
            long.TryParse(lines[i], out values[i]);
        }
        return values;
    }
}
