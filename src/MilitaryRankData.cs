/// <summary>
/// One row of the MilitaryRank table.
/// </summary>
public class MilitaryRankData
{
    public string Name;
    public int Rank;
    public int NeedExp;
    public string RankIcon;
}
