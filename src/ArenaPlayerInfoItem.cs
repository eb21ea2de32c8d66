using UnityEngine;
using UISystem;
using Gameplay;

/// <summary>
/// One challenger of the arena panel.
/// </summary>
public class ArenaPlayerInfoItem : MonoBehaviour
{
    public UILabel PlayerName;

    public UILabel RankNumber;

    public UILabel PowerNumber;

    /// <summary>
    /// Shows the challenger at the item's place, or hides the item where the list has none; the
    /// challenger's name and power come with its info, asked for once (as a challenge asks for it).
    /// </summary>
    public void SetData(CharacterArenaData.ArenaEnemy enemy)
    {
        UITools.SetActive(gameObject, enemy != null);
        if (enemy == null)
        {
            return;
        }
        if (enemy.OtherInfo.FullCid == 0)
        {
            GameContext.GetInstance().RequestFullInfo(enemy.EnemyCid);
        }
        UITools.FillLabel(PlayerName, enemy.PlayerName);
        UITools.FillLabel(RankNumber, enemy.RankNumber);
        UITools.FillLabel(PowerNumber, enemy.AllAttackPower);
    }
}
