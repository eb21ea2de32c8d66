/// <summary>
/// 4 is skipped, and the order values are stored as numbers.
/// </summary>
public enum EPropOrder
{
    E_PropOrder_Boom = 0,   // 爆炸物品
    weapon = E_PropOrder_Boom,
    E_PropOrder_Bouns = 1,   // 奖金道具
    E_PropOrder_Reborn = 2,   // 不死清单
    E_PropOrder_EquipExp = 3,	//装备经验包
    E_PropOrder_Gift = 5,   // 礼包道具
    E_PropOrder_Box = 6,   // 宝箱道具
    E_PropOrder_Buff = 7,   // BUFF道具
    E_PropOrder_Trumpet = 8,   // 喇叭
}
