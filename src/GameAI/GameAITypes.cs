/*
 * Declares AI categories and small interfaces with one method each, reporting an animation's end,
 * skill state, normal-attack readiness and reload progress. NORMAL and BOSS are aliases of Normal
 * (0) and Boss (2).
 */
namespace GameAI
{
    public enum AIType
    {
        Normal,
        NORMAL = Normal,
        Elite,
        Boss,
        BOSS = Boss,
        Enemy,
        Mercenary,
        Performer,
        NORMALPLAYER,
        BOSSPLAYER
    }

    public interface IAnimationPlayer
    {
        void OnAnimFinish(string animName);
    }

    public interface ICastSkillControl
    {
        void SetSkillState(bool isSkill);
    }

    public interface ICastSkillIndicator
    {
        bool IsCastingSkill();
    }

    public interface IIdeaActionOwner
    {
        bool CanNormalAttack();
    }

    public interface IReloadAmmoIndicator
    {
        float GetReloadPercent();
    }
}
