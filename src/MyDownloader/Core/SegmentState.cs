/*
 * Per-segment download states, running from Idle 0 to Error 5.
 */
namespace MyDownloader.Core
{
	public enum SegmentState
	{
		Idle,
		Connecting,
		Downloading,
		Paused,
		Finished,
		Error
	}
}
