/*
 * Supplies input streams, either per entry and name or from one parameterless source.
 */
using System.IO;
namespace ICSharpCode.SharpZipLib.Zip
{
	public interface IDynamicDataSource
	{
		Stream GetSource(ZipEntry entry, string name);
	}
	public interface IStaticDataSource
	{
		Stream GetSource();
	}
}
