/*
 * Hides a target object until Active reveals it. It then checks each frame whether the target's
 * WormSpawn has died and reports that once through the stored callback.
 */
using UnityEngine;

public class FindableObject : MonoBehaviour , ObNPMemberBase
{
    public GameObject AttackableObj;//需要销毁的目标obj
    private WormSpawn worm;

    private bool active;

    public delegate void FindNofity(FindableObject obj);
    
    
    private FindNofity notify;

    public void Start()
    {
        if (AttackableObj != null)
        {
            // Searches AttackableObj and its children. Without a WormSpawn, Update never reports
            // completion.
            worm = AttackableObj.GetComponentInChildren<WormSpawn>();

            AttackableObj.SetActive(false);
        }
       
        active = false;
        notify = null;
        
    }

    /// <summary>
    /// Call this after Start, because Start sets active to false, clears notify and hides
    /// AttackableObj again.
    /// </summary>
    public void Active(FindNofity notify)
    {
        active = true;

        this.notify = notify;

        if(AttackableObj != null)
            AttackableObj.SetActive(true);
    }

    public bool IsActive
    {
        get
        {
            return active;
        }
    }

    public Vector3 CenterPos
    {
        get
        {
            if (AttackableObj != null)
                return AttackableObj.transform.position;

            return gameObject.transform.position;
        }
    }
    
    public void Deactive()
    {
        active = false;
        notify = null;
    }

    public void Update()
    {
        if (active)
        {
            if (worm != null)//需要怪物才能完成
            {
                if (worm.IsDead())
                {
                    OnFind();
                    // Deactive clears the callback, so each Active call reports at most once.
                    // AttackableObj stays visible.
                    Deactive();
                }
            }
        }
    }

   private void OnFind()
   {
        if (notify != null)
        {
            notify(this);
        }
       
   }
}
