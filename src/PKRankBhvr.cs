using UISystem;

/// <summary>
/// The widgets of the PKRankKey window's prefab.
/// </summary>
public class PKRankBhvr : UIBehavior
{
    public enum GroupKey
    {
        OnHide,
        /// <summary>A ranking tab; its param is the PKRankKey.RankType.</summary>
        OnRankTab,
        /// <summary>A friend/world tab; its param is the PKRankKey.BtnType.</summary>
        OnBtnTab,
    }

    /// <summary>The rows of the power and PK rankings (PKRankItem).</summary>
    public EndlessList RankList;

    /// <summary>The rows of the challenge ranking (NoEndRankItem).</summary>
    public EndlessList ChallengeList;
}
