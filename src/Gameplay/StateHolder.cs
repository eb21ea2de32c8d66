/*
 * Holds one public SecureInt, Target; the empty constructor leaves it at its default.
 */
namespace Gameplay
{
	public sealed class StateHolder : ObClassBase
	{
		public StateHolder()
		{
		}
		public SecureInt Target;
	}
}
