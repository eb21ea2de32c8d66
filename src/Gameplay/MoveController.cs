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
    }
}
