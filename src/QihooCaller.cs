/*
 * Extracts an account id from a pipe-separated login string and keeps it in a static field shared
 * by every caller.
 */
using UnityEngine;

public class QihooCaller
{

    public static string qihooId;

    //接收到登入成功事件的处理
    public static void ParseOriginData(string _acname)
    {
        // Nine or more fields take the third field as the id, and a lone field with no pipe is
        // used whole. Two to eight fields, e.g. "a|b", set the id to empty.
        string[] str = _acname.Split(new char[] { '|' });
        if (str.Length >= 9)
        {
            qihooId = str[2];
        }
        else if (str.Length == 1)
        {
            qihooId = str[0];
        }
        else
        {
            qihooId = string.Empty;
        }
    }

    public static void Init()
    {

    }

    public static void ShowLogin()
    {
    }

    public static void Pay(string qId, int amount, string productName, string ProductId, string roleName, string aid, string bizKey)
    {
    }

    public static void Quit()
    {
    }

    public static void ShowSwitchUser()
    {
    }
}
