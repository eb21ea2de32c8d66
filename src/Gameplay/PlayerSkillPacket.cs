namespace Gameplay
{
	/// <summary>
	/// Skill message carrying a skill id and a level, both ushort.
	/// </summary>
	public sealed class PlayerSkillPacket : IByteWriter, ObClassBase
	{
		public static ushort MessageId = (ushort)ConstantTable.GetInt(20260u);
		public ushort SkillId;
		public ushort Level;
	}
}
