/*
 * Gives any implementer one parameterless OnGUI method that callers can invoke.
 */
namespace DorlaVio.ScoreFlashComponent
{
	public interface IHasOnGUI
	{
		void OnGUI();
	}
}
