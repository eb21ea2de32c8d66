/*
 * A pooled drop item that moves through the phases Dropped, Resting, Expiring and Gone, driven by
 * Update. Awake caches the transform and Rigidbody and hides the object until a drop call resets
 * its life time and expiration, activates it, places it and gives it a random, mostly upward push.
 * It can be collected only while Resting, which starts 0.5 seconds after the drop. Picking up or
 * running out of time sets Expiring, and 0.5 seconds later the object is hidden and
 * ShouldBeDestroyed turns true so its owner can recycle it.
 */
using UnityEngine;
using ResKit;
using GameBase;

/// <summary>
/// 掉落物
/// </summary>
public class PickupObj : MonoBehaviour, ObNPMemberBase
{
    /// <summary>
    /// One entry per PickupType in enum order; the array length is Count, which is 6.
    /// </summary>
    public static string[] PickupObjURLs = new string[(int)PickupType.Count]
    {
        "Pickup_Ammo01",
        "Pickup_Coin01",
        "Pickup_LuckyBox",
        "Pickup_CrudeIron",
        "Pickup_Health",
        "Pickup_BLueprint"
    };

    public enum PickupType
    {
        Ammo01 = 0,
        Coin01 = 1,
        TreasureBox = 2,
        CrudeIron = 3,
        Medical = 4,
        Blueprint = 5,

        /// <summary>
        /// Not a real type; it gives the number of types and sizes the URL array.
        /// </summary>
        Count
    }

    private enum PickupPhase
    {
        Dropped = 0,
        Resting,
        Expiring,
        Gone
    }

    public enum PickupKind
    {
        First = 0,
        Second,
        Third
    }

    public PickupType Type;

    private GameObject myGameObject;
    private Transform myTransform;

    private float mPickedUpTime;
    private Rigidbody mRigidbody;

    private PickupPhase mState;
    private float mLifeTime;

    public uint ItemTypeId;

    //在地图上存活30秒就自动销毁
    private float mExpiration = 30.0f;

    protected PickupObj()
    {
    }

    public void Awake()
    {
        myGameObject = gameObject;
        myTransform = myGameObject.transform;
        mRigidbody = GetComponent<Rigidbody>();
        myGameObject.SetActive(false);
    }

    #region 统一对外接口

    /// <summary>
    /// 是否可以被吸收
    /// </summary>
    public bool CanPickedUp()
    {
        // Dropped and Expiring items return false, so an item already picked up cannot be
        // collected again.
        return mState == PickupPhase.Resting;
    }

    /// <summary>
    /// 掉落或喷出时调用
    /// </summary>
    public void DroppedAside(Vector3 Pos, float Expiration, float speed)
    {
        mState = PickupPhase.Dropped;
        mLifeTime = 0.0f;
        // A negative value switches off expiry, because Update only expires items when mExpiration
        // is zero or above.
        mExpiration = Expiration;
        myGameObject.SetActive(true);
        myTransform.position = Pos;

        if (mRigidbody != null)
        {
            mRigidbody.WakeUp();

            mRigidbody.useGravity = true;
            Vector3 nV = Vector3.zero;
            mRigidbody.velocity = nV;
            mRigidbody.angularVelocity = nV;

            // Position was just set to Pos, so the direction reduces to (rx, 1, rz) normalized; rx
            // 1 and rz 0 give about (0.707, 0.707, 0).
            Vector3 force = Vector3.up + this.Position;
            force += new Vector3(Random.Range(-1.0f, 1.0f), 0.0f, Random.Range(-1.0f, 1.0f));
            force -= Pos;
            force.Normalize();
            mRigidbody.AddForce(force * speed, ForceMode.Force);
            mRigidbody.AddTorque(force * 20, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// 直升机飞机扔金币等的调用
    /// </summary>
    public void DroppedAsideWay(Vector3 Pos, float Expiration, float speed)
    {
        mState = PickupPhase.Dropped;
        mLifeTime = 0.0f;
        mExpiration = Expiration;
        myGameObject.SetActive(true);
        myTransform.position = Pos;

        if (mRigidbody != null)
        {
            mRigidbody.WakeUp();

            mRigidbody.useGravity = true;
            Vector3 nV = Vector3.zero;
            mRigidbody.velocity = nV;
            mRigidbody.angularVelocity = nV;

            // The doubled up vector gives a steeper throw: rx 1 and rz 0 normalize to about
            // (0.447, 0.894, 0).
            Vector3 force = Vector3.up * 2.0f + this.Position;
            force += new Vector3(Random.Range(-1.0f, 1.0f), 0.0f, Random.Range(-1.0f, 1.0f));
            force -= Pos;
            force.Normalize();
            mRigidbody.AddForce(force * speed, ForceMode.Force);
            mRigidbody.AddTorque(force * 20, ForceMode.Acceleration);
        }
    }

    public void OutDate()
    {
        mState = PickupPhase.Expiring;
        // The item stays visible for 0.5 seconds of level time before Update hides it.
        mPickedUpTime = Time.timeSinceLevelLoad + 0.5f;
    }

    public void PickedUpObj()
    {
        mState = PickupPhase.Expiring;
        mPickedUpTime = Time.timeSinceLevelLoad + 0.5f;
    }

    public void Update()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime < 0)
            return;

        mLifeTime += deltaTime;
        if (mState == PickupPhase.Dropped)
        {
            // The first 0.5 seconds of life block pickup so the item can land first.
            if (mLifeTime > 0.5f)
            {
                mState = PickupPhase.Resting;
            }
        }
        else if (mState == PickupPhase.Resting)
        {
            // mLifeTime counts from the drop, so a 30 second expiration ends at 30 seconds of
            // total life, including the Dropped phase.
            if (mExpiration >= 0 && mLifeTime >= mExpiration)
            {
                OutDate();
            }
        }
        else if (mState == PickupPhase.Expiring)
        {
            if (Time.timeSinceLevelLoad > mPickedUpTime)
            {
                mState = PickupPhase.Gone;
                // Hidden here; from now on ShouldBeDestroyed reports true.
                myGameObject.SetActive(false);
            }
        }
    }

    public GameObject GameObj
    {
        get { return myGameObject; }
    }

    public float LifeTime
    {
        get { return mLifeTime; }
    }

    public Vector3 Position
    {
        get { return myTransform.position; }
    }

    public bool ShouldBeDestroyed
    {
        get { return mState == PickupPhase.Gone; }
    }

    #endregion
}
