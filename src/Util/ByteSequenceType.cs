/*
 * Byte order choice, with Big as 0 and Little as 1.
 */
namespace Util
{
	public enum ByteSequenceType
	{
		Big,
		Little
	}
}
