/*
 * Returns CalculatedSegment entries for a segment count and a RemoteFileInfo.
 */
namespace MyDownloader.Core
{
	public interface ISegmentCalculator
	{
		CalculatedSegment[] GetSegments(int segmentCount, RemoteFileInfo fileSize);
	}
}
