/*
 * Holds two private SecureInt arrays, each sized by a ConstantTable value at construction.
 */
namespace Gameplay
{
	public sealed class SlotGroup : ObClassBase
	{
		public SlotGroup()
		{
		}
		private SecureInt[] primaryValues = new SecureInt[ConstantTable.ayn(91484)];
		private SecureInt[] secondaryValues = new SecureInt[ConstantTable.ayn(91488)];
	}
}
