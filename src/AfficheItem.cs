/*
 * Parses a pipe-separated record into a user name and a list of string ids, and ToString joins
 * them back with pipes. The first field becomes UserName and every later field goes into IdList,
 * empty ones included; null, empty or pipe-free input leaves IsValid false.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class AfficheItem
{
    //        "Visitor1392|4233g6|4257|4260|4261|4262|4269"
    public bool IsValid;
    public string UserName;
    public List<string> IdList;
    public AfficheItem(string content)
    {
        IdList = new List<string>();
        if(string.IsNullOrEmpty(content))
        {
            SetInvalid();
        }
        else
        {
            var retArr = content.Split('|');
            // At least two fields are needed: "a|" splits into "a" and "" and is valid with one
            // empty id, while "a" alone is invalid.
            if (retArr.Length > 1)
            {
                IdList.Clear();
                IsValid = true;
                for (int i = 0; i < retArr.Length; i += 1)
                {
                    if (i == 0)
                    {
                        UserName = retArr[i];
                    }
                    else
                    {
                        string id = retArr[i];
                        IdList.Add(id);
                    }

                }
            }
            else
            {
                SetInvalid();
            }
        }
        
    }
    private void SetInvalid()
    {
        IsValid = false;
    }
    public override string ToString()
    {
        // Rebuilds the parsed form: UserName "a" with ids "1" and "2" gives "a|1|2".
        string str = UserName;
        for (int i = 0; i < IdList.Count; ++i)
        {
            str += "|";
            str += IdList[i];
        }
        return str;
    }
}
