/*
 * Loads tip keys from the "info tip list" table on the first TakeOneTip call and returns one
 * picked at random, passed through Localization.Get.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallInfoTipList
{
    public static HallInfoTipList instance;
    private int textNumber = 0;
    public List<string> tips;
    

    private void Init()
    {
        CSVTable table = CSVTableBundle.Load("info tip list");
        // The record count is read once here and later passed, minus one, to
        // RandomUtil.RandomIndex when a tip is picked.
        textNumber = table.records.Count;

        tips = new List<string>();

        foreach (CSVTable.RowData record in table.Records)
        {
            tips.Add(record["text key"]);
        }
    }


    //========================================
    // public
    //========================================
    public string RandomATextTip()
    {
        return tips[RandomUtil.RandomIndex(textNumber - 1)];
    }

    public static string TakeOneTip()
    {
        if (instance == null)
        {
            instance = new HallInfoTipList();
            instance.Init();
        }

        // Tips are stored as keys from the "text key" column and are localized on every call
        // rather than at load.
        return Localization.Get(instance.RandomATextTip());
    }

}
