/*
 * Downloader lifecycle states stored as a byte, valued 0 through 8.
 */
namespace MyDownloader.Core
{
	public enum DownloaderState : byte
	{
		NeedToPrepare,
		Preparing,
		WaitingForReconnect,
		Prepared,
		Working,
		Pausing,
		Paused,
		Ended,
		EndedWithError
	}
}
