/*
 * Enums for test progress stages, the error-stopping strategy and Zip64 use, plus a callback that
 * receives a TestStatus and a message.
 */
namespace ICSharpCode.SharpZipLib.Zip
{
	public enum TestOperation
	{
		Initialising,
		EntryHeader,
		EntryData,
		EntryComplete,
		MiscellaneousTests,
		Complete
	}
	public enum TestStrategy
	{
		FindFirstError,
		FindAllErrors
	}
	public enum UseZip64
	{
		Off,
		On,
		Dynamic
	}
	public delegate void ZipTestResultHandler(TestStatus status, string message);
}
