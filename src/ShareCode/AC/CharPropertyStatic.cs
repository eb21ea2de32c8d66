/*
 * A plain data record of a character's static properties: id, nickname, level, equipment and
 * appearance ids, skin ids, sound and effect groups, and base values for HP, speed, armor,
 * critical rate, cooldown and reload. It has no logic. NickName starts as an empty string rather
 * than null, and ArmorBaseId, being a struct, always holds a value.
 */
namespace ShareCode.AC
{
    public class CharPropertyStatic
    {
        public uint Cid;
        //角色名
        public string NickName = string.Empty;

        //角色级别
        public int CharLevel = 0;

        //武器通过该id来获取具体的数值
        public EquipBaseId ArmorBaseId;
        public int AppearanceTypeId;

        //无技能物品
        public int HelmetTypeId;
        //无技能物品
        public int CuirassTypeId;
        //无技能物品
        public int HeadTypeId;
        //无技能物品
        public int FrameTypeId;
        //无技能物品
        public int BodyShapeId;

        public int SkinId1;
        public int SkinId2;
        public int ArmSkinId;

        //角色音效Id
        public int SoundGroupId;
        //角色特效Id
        public int EffectGroupId;

        //角色基础HP
        public int MaxHp;
        //基础移动速度
        public float BaseSpeed;
        //额外使用主要手段为技能,属性
        public float AddSpeedFactor;
        //防御力
        public float Armor;
        //暴击率
        public float CriticalHitRate;

        //提升技能冷却时间
        public float AddPropCoolDownFactor;
        //提升换弹速度
        public float AddReloadSpeedFactor;
    }
}
