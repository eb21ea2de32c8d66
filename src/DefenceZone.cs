/*
 * Tracks a zone's hit points and passes on AI pawns entering its body or guard trigger areas to
 * subscribers added through Register. Start hooks both ZoneTriger areas and OnDestroy removes
 * those hooks. A guard entry also plays the guard sound before notifying.
 */
using UnityEngine;
using GameAI;

public class DefenceZone : MonoBehaviour , ObNPMemberBase
{
    public int MaxHp;
    /// <summary>
    /// Stays at 0 until FullHp is called.
    /// </summary>
    private int curHp;
    public ZoneTriger BodyZone;
    public ZoneTriger GuardZone;
    public AudioSource GuardAudioSource;
    public BaitArea Bait;

    public float HpPercent
    {
        get
        {
            // A MaxHp of zero or less reports full health, which also avoids dividing by zero.
            // Otherwise, for example, 30 of 120 gives 0.25.
            if (MaxHp <= 0)
                return 1;
          
            return curHp / (float)MaxHp;
        }
    }

    public void FullHp()
    {
        curHp = MaxHp;
    }

    public void AddHp(int deltaHp)
    {
        curHp += deltaHp;
        // Keeps hit points within 0..MaxHp, so adding -50 to 30 leaves 0.
        curHp = Mathf.Clamp(curHp, 0, MaxHp);
    }

    public void SetBaitActive(bool active)
    {
        if(Bait != null)
            Bait.gameObject.SetActive(active);
    }

    public delegate void AIEnterDefenceZoneNotify(AIPawn ai);
    AIEnterDefenceZoneNotify BodyNotify;
    AIEnterDefenceZoneNotify GuardNotify;

    public void Start()
    {
        if (BodyZone != null)
        {
            BodyZone.Register(OnBodyTriger, false, null, false);
        }
        if (GuardZone != null)
        {
            GuardZone.Register(OnGuardTriger, false, null);
        }
    }

    public void OnDestroy()
    { 
        if (BodyZone != null)
        {
            BodyZone.Unregister(OnBodyTriger, null);
        }
        if (GuardZone != null)
        {
            GuardZone.Unregister(OnGuardTriger, null);
        }
    }

    private void OnBodyTriger(Collider coli)
    {
        AIPawn ai = GetAIByCollider(coli);
        if (ai == null)
            return;

        if (BodyNotify != null)
            BodyNotify(ai);
    }

    private void OnGuardTriger(Collider coli)
    {
        AIPawn ai = GetAIByCollider(coli);
        if (ai == null)
            return;

        // This parameterless overload plays the guard sound only if it is not already playing, so
        // repeated entries do not restart it.
        OnBodyTriger();

        if (GuardNotify != null)
            GuardNotify(ai);
    }

    private AIPawn GetAIByCollider(Collider coli)
    {
        if (coli == null)
            return null;
        
        // Checks only the collider's own GameObject, so colliders on child objects of an AIPawn
        // return null.
        AIPawn ai = coli.gameObject.GetComponent<AIPawn>();
        return ai;
    }

    private void OnBodyTriger()
    {
        if (GuardAudioSource != null)
        {
            if(!GuardAudioSource.isPlaying)
                SoundDatabase.PlaySound(GuardAudioSource, null, false );
        }
    }

    public void Register(AIEnterDefenceZoneNotify enterBody , AIEnterDefenceZoneNotify enterGuard)
    {
        // These are multicast delegates, so several subscribers may register. Unregister must pass
        // the same delegates to remove them.
        BodyNotify += enterBody;
        GuardNotify += enterGuard;
    }

    public void Unregister(AIEnterDefenceZoneNotify enterBody , AIEnterDefenceZoneNotify enterGuard)
    {
        BodyNotify -= enterBody;
        GuardNotify -= enterGuard;
    }
}
