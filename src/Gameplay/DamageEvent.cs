namespace Gameplay
{
    /// <summary>
    /// Sent to an entity's behaviour listeners when it is hit: who hit it, how hard and where.
    /// </summary>
    public sealed class DamageEvent : EntityBehaviour
    {
        public Entity2 Attacker;
        public float Damage;
        public HitBoxPos HitBox;
        public AttackerType Type;

        public override void Reset()
        {
            base.Reset();
            Attacker = null;
            Damage = 0f;
            HitBox = default(HitBoxPos);
            Type = default(AttackerType);
        }
    }
}
