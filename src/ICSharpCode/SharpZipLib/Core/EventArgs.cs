/*
 * Callback types for scanning files and directories, plus INameTransform for renaming and
 * IScanFilter for matching names.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// CompletedFileHandler and ProcessFileHandler share one signature, and so do both failure
	/// handlers.
	/// </summary>
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);
	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);
	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);
	public interface INameTransform
	{
		string TransformFile(string name);
		string TransformDirectory(string name);
	}
	public interface IScanFilter
	{
		bool IsMatch(string name);
	}
	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);
	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);
	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
