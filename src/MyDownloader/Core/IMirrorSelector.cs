/*
 * Init binds a Downloader, and GetNextResourceLocation returns one ResourceLocation per call.
 */
namespace MyDownloader.Core
{
	public interface IMirrorSelector
	{
		void Init(Downloader downloader);
		ResourceLocation GetNextResourceLocation();
	}
}
