/*
 * Opens a stream over a resource's byte range, and reads remote file info while also returning a
 * stream.
 */
using System.IO;
namespace MyDownloader.Core
{
	public interface IProtocolProvider
	{
		void Initialize(Downloader downloader);
		Stream CreateStream(ResourceLocation rl, long initialPosition, long endPosition);
		RemoteFileInfo GetFileInfo(ResourceLocation rl, out Stream stream);
	}
}
