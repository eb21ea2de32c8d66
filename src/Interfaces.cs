/*
 * Declares what rank data sources supply. Day rank data offers lookup by cid, top lists, world and
 * friend lists, flowers left and self info. Week no-end and PK ranks offer world, friend and top
 * lists, and the endless provider returns untyped data.
 */
using System.Collections.Generic;

public interface ICharRankData
{
    DayRankData GetRankDataByCid(uint cid);
    List<DayRankData> GetTopX(int x);
    List<DayRankData> GetTotalRankListForWorld();
    List<DayRankData> GetTotalRankListForFriend();
    bool IsSelfInTop6();
    uint FlowersLeft();
    DayRankData GetSelfInfo();
}


public interface INoEndRankData
{
    List<WeekNoEndRankData> TopFive(int x);
    List<WeekNoEndRankData> GetTotalRankListForWorld();
    List<WeekNoEndRankData> GetTotalRankListForFriend();
}

public interface IPKRankData
{
    List<PKRankData> GetTotalRankListForWorld();
    List<PKRankData> GetTotalRankListForFriend();
    List<PKRankData> TopFive();
}

public interface IEndlessDataProvider
{
    object GetData();
}
