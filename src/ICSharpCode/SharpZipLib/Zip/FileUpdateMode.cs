/*
 * FileUpdateMode chooses Safe or Direct updating, and IArchiveStorage reports its mode and hands
 * out temporary, final, copied or directly updatable streams.
 */
using System.IO;
namespace ICSharpCode.SharpZipLib.Zip
{
	public enum FileUpdateMode
	{
		Safe,
		Direct
	}
	public interface IArchiveStorage
	{
		FileUpdateMode UpdateMode
		{
			get;
		}
		Stream GetTemporaryOutput();
		Stream ConvertTemporaryToFinal();
		Stream MakeTemporaryCopy(Stream stream);
		Stream OpenForDirectUpdate(Stream stream);
		void Dispose();
	}
}
