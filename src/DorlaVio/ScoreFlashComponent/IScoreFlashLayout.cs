/*
 * Exposes two read-only float layout values, MaxWidth and MinPaddingX.
 */
namespace DorlaVio.ScoreFlashComponent
{
	public interface IScoreFlashLayout
	{
		float MaxWidth
		{
			get;
		}
		float MinPaddingX
		{
			get;
		}
	}
}
