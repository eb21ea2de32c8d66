/*
 * Loops a cargo item's animation. When a pawn that is not already carrying an item enters its zone
 * during a CarriageTarget, it marks the pawn as carrying, calls PickUpCallBack and hides itself.
 */
using UnityEngine;

namespace GamePlayTarget
{
    public class CarriageItemNpc : SceneNpc
    {
        public delegate void PickUpTarget(CarriageItemNpc param);
        public int ItemId;
        public PickUpTarget PickUpCallBack;

        public Animation Anim;
        public string AnimName;
        public ZoneTriger Zone;
        public void Start()
        {
            // Without Anim or AnimName, Start returns before registering the zone, so the item
            // cannot be picked up.
            if( Anim == null )
            {
                return;
            }
            if( AnimName == null )
            {
                return;
            }
            if( Zone!=null )
            {
                Zone.Register( TriggerEnter,false,null,false);
            }
            Anim.wrapMode = WrapMode.Loop;
            bool isPlaying = Anim.Play(AnimName);
        }

        public void TriggerEnter(Collider collider)
        {
            if( collider == null )
            {
                return;
            }
            GameBase.Pawn pawn = collider.GetComponent<GameBase.Pawn>();
            if( pawn == null )
            {
                return;
            }
            if(!(GameBase.GamePlay.Instance.CurTarget is CarriageTarget))
            {
                return;
            }
            // A non-zero PAWN_ITEM tag means the pawn is already carrying an item; TargetNpc sets
            // it back to 0 on delivery.
            if( pawn.GetTag(GameBase.Pawn.PawnTag.PAWN_ITEM) != 0 )
            {
                return;
            }

            pawn.SetTag( GameBase.Pawn.PawnTag.PAWN_ITEM,1);
            if( PickUpCallBack!=null )
            {
                PickUpCallBack(this);
            }
            gameObject.SetActive(false);
        }

        public void OnDisable()
        {
        }
    }
}
