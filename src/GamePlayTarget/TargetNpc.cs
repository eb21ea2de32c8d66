/*
 * Acts as the delivery point. When a pawn whose PAWN_ITEM tag is set enters its zone, it clears
 * the tag, activates the next object in BoxTrans and notifies PutDownCallBack.
 */
using UnityEngine;

namespace GamePlayTarget
{
    public class TargetNpc : SceneNpc
    {
        public delegate void PutDownNotify(TargetNpc param);
        public PutDownNotify PutDownCallBack;
        public Transform[] BoxTrans;
        public ZoneTriger Zone;

        private int curActiveIndex = 0;
        private CarriageTarget m_carriageTarget;
        public void Start()
        {
            curActiveIndex = 0;
            if( Zone!=null )
            {
                Zone.Register( TriggerEnter,false,null,false);
            }
        }

        public void SetGameTarget(CarriageTarget param)
        {
            m_carriageTarget = param;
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
            if( pawn.GetTag(GameBase.Pawn.PawnTag.PAWN_ITEM) == 0 )
            {
                return;
            }

            pawn.SetTag( GameBase.Pawn.PawnTag.PAWN_ITEM,0);
            PutDownBox();
        }

        public void PutDownBox()
        {
            // With no boxes, the method returns before the callback, so the delivery is not
            // reported to CarriageTarget.
            if (BoxTrans == null || BoxTrans.Length==0)
                return;
            // Each delivery activates the next entry in order, so BoxTrans needs at least as many
            // entries as deliveries made during the task.
            BoxTrans[curActiveIndex].gameObject.SetActive(true);
            ++curActiveIndex;
            if (PutDownCallBack!=null)
            {
                PutDownCallBack(this);
            }
        }
    }
}
