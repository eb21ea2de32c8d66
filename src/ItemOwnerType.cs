/*
 * Numbers item owners from 0 to 19. Several names share a value, such as Monster and NPC at 0, and
 * Player, Own and OwnedWeapon at 1, so a value alone cannot tell them apart.
 */
using UnityEngine;

/// <summary>
/// 运作数据
/// </summary>
public enum ItemOwnerType
{
	Monster = 0,
	NPC = Monster,
	Player = 1,
	Own = Player,
	OwnedWeapon = Player,
	AssistedFriend = 2,
	BossFriend = 3,
	EnemyPlayer = 4,
	PlayerMercenary01 = 5,
	PlayerMercenary02 = 6,
	PlayerMercenary03 = 7,
    EnemyMercenary01 = 8,
    EnemyMercenary02 = 9,
    PerformerPlayer = 10,
    PerformerPlayerMercenary01 = 11,
    PerformerPlayerMercenary02 = 12,
    PerformerEnemy = 13,
    PerformerEnemyMercenary01 = 14,
    PerformerEnemyMercenary02 = 15,
    SceneAI = 16,
    Enemy = 17,
    None = 18,
    Item = 19,
}
