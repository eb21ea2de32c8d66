/*
 * Two path origins, with Local valued 0 and Server valued 1.
 */
namespace ResKit
{
	public enum ABPathType
	{
		Local,
		Server
	}
}
