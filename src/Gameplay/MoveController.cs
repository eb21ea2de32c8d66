namespace Gameplay
{
    /// <summary>
    /// Movement helper made in PlayerModule.Awake; Dispose is called on entity destroy.
    /// </summary>
    public sealed class MoveController : ObClassBase
    {
        private float float1;
        private float float2;
        private Entity2 owner;
        private float float3;
        private float float4;
        private float float5;
        private float float6;
        private Entity2 target;
        private float float7 = ConstantTable.GetFloat(43682);
        private float float8 = ConstantTable.GetFloat(43686);

        public void Init(Entity2 owner)
        {
            this.owner = owner;
        }

        public void Dispose()
        {
            owner = null;
            target = null;
        }

        /// <summary>
        /// Per frame after the view update: the target is dropped once scenery blocks the line from
        /// the owner to it.
        /// </summary>
        public void VisualCheck()
        {
            if (owner == null || target == null)
            {
                return;
            }
            if (UnityEngine.Physics.Linecast(owner.GetPosition(), target.GetPosition(), 1 << LayerDefine.SCENE))
            {
                target = null;
            }
        }
    }
}
