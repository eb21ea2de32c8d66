/// <summary>
/// A row of the PVP victory settlement. It resolves the head and main weapon icons through
/// ItemBaseCsv and formats the kill and death counts with a string-table pattern.
/// </summary>
public class PVPSettleVictoryData : IEndlessDataProvider
{
    public string Head;
    public string Frame; //头像框
    public string PlayerName;    
    public string KillDeadCount;
    public string MainWeapon;    //主武装

    public int KillCount;
    public int DeadCount;
    public uint Cid;

    public PVPSettleVictoryData (uint headTid, string name, int killCount, int deadCount, 

            uint weaponTid,uint cid)
    {
        // Frame keeps this empty string; the other fields are overwritten below.
        Head = string.Empty;
        Frame = string.Empty;
        PlayerName = string.Empty;
        KillDeadCount = string.Empty;
        MainWeapon = string.Empty;

        Head = CSVData.ItemBaseCsv.Instance.GetIconByItemId(headTid, Gameplay.ConstantTable.GetInt(11208) != 0);
        PlayerName = name;
        KillCount = killCount;
        DeadCount = deadCount;
        // The pattern receives kills as argument 0 and deaths as argument 1.
        KillDeadCount = string.Format(Gameplay.StringTable.Get(2842), killCount, deadCount);
        MainWeapon = CSVData.ItemBaseCsv.Instance.GetIconByItemId(weaponTid, Gameplay.ConstantTable.GetInt(11212) != 0);
        Cid = cid;

       
        
    }

    public object GetData()
    {
        return this;
    }
}
