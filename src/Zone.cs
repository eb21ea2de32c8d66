/*
 * Tracks which player characters are inside a trigger zone, storing each by cid, and reports every
 * entry and exit to the level's zone host. Collider callbacks are registered in Start and removed
 * in OnDestroy. Init must supply the level before any player is added or removed, because both
 * paths reach the zone host through it.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class Zone : ZoneTriger {

    public string ZoneName;
    public int ZoneId;

	/// <summary>
	/// Each cid appears at most once, because AddPlayer skips cids already listed.
	/// </summary>
	private List<uint> cidList = new List<uint>();

	public List<uint> CidList { get { return cidList; } }

    public int PlayerCount { get { return cidList.Count; } }

    public bool ContainsPlayer(uint cid)
    {
        return cidList.IndexOf(cid) != -1;
    }

    SwitchRegistry mLevel;

	protected SwitchRegistry GetLevel() { return mLevel; }

	public void Init(SwitchRegistry level)
	{
		mLevel = level;
	}

    public void Start()
    {
        Register(OnColliderEnter, true, OnColliderExit, true);
    }

    public void OnDestroy()
    {
        Unregister(OnColliderEnter, OnColliderExit);
    }

    void OnColliderEnter(Collider other)
    {
		// Colliders without a PlayerPawnBase component are ignored.
		GameBase.PlayerPawnBase pawn = GetPawn(other);
        if(pawn == null)
            return;

        AddPlayer(pawn);
    }

    void OnColliderExit(Collider other)
    {
        GameBase.PlayerPawnBase pawn = GetPawn(other);
        if (pawn == null)
            return;
        RemovePlayer(pawn);
    }

    private GameBase.PlayerPawnBase GetPawn(Collider other)
    {
        if(other != null)
            return other.gameObject.GetComponent<GameBase.PlayerPawnBase>();
        return null;
    }

    public bool ContainPoint(Vector3 pos)
    {
        // Tests only the axis-aligned bounds of the colliders on this object and its children. A
        // point inside a box but outside a rotated or non-box collider's actual shape still
        // counts.
        Collider[] components = GetComponentsInChildren<Collider>();

        for (int i = 0; i < components.Length; ++i)
        {
            Collider item = components[i];
            if (item.bounds.Contains(pos))
                return true;
        }

        return false;
    }

    public void AddPlayer(GameBase.PlayerPawnBase pawn)
    {
        if(pawn == null)
            return;

		// An already-listed cid returns early, so a repeated entry fires no second in-event.
		foreach (uint cid in cidList)
		{
			if (pawn.UseProperty.Cid == cid)
				return;
		}

		cidList.Add(pawn.UseProperty.Cid);

        GetLevel().GameWorld.ZoneHost.InjectZoneCharInEvent(this);
    }

    public void RemovePlayer(GameBase.PlayerPawnBase pawn)
    {
        if(pawn == null)
            return;
        
		// The out-event fires only when the cid was actually listed.
		if (cidList.Remove(pawn.UseProperty.Cid))
        {
            GetLevel().GameWorld.ZoneHost.InjectZoneCharOutEvent(this);
        }
    }
}
