/*
 * Declares two weapon info types, static and dynamic, with no members.
 */
using LocalGame.Data;

namespace LocalGame.Data
{
	public class WeaponInfoStatic
	{

	}

	public class WeaponInfoDyn
	{

	}
}
