/*
 * Holds a client version as major, minor, release and build integers, all zero until a SetVersion
 * overload fills them. It formats them for display and compares them with dotted version strings.
 */
using UnityEngine;

public class ClientVersion
{
	private int mMajor = 0;
	private int mMinor = 0;
	private int mRelease = 0;
	private int mBuild = 0;

	/// <summary>
	/// Release is padded to two digits, so 1, 2, 3 gives "V1.2.03". The build is left out.
	/// </summary>
	public string VerString{ get { return string.Format("V{0}.{1}.{2:D2}", mMajor, mMinor, mRelease); } }

	public int BuildNum { get { return mBuild; } }

	/// <summary>
	/// The build number this client was made with, used when the platform reports none.
	/// </summary>
	public int DefaultVersion { get { return Version.Build; } }

	public override string ToString()
	{
		return string.Format("{0}(build: {1})", VerString, BuildNum);
	}

	public void SetVersion(int major, int minor, int release, int build)
	{
		mMajor = major;
		mMinor = minor;
		mRelease = release;
		mBuild = build;
	}

	/// <summary>
	/// Returns -1, 0 or 1 by checking major, then minor, then release. The build and any parts
	/// after the third are ignored. Fewer than three parts logs an error and counts as equal.
	/// Example: 1.2.3 against "1.3.0" gives -1.
	/// </summary>
	public int Compare(string version)
	{
		string[] ver = version.Split('.');
		if(ver.Length < 3)
        {
			Debug.LogError("invalid version string: " + version);
			return 0;
        }

		int val0 = CastUtil.ParseInt(ver[0]);
		int val1 = CastUtil.ParseInt(ver[1]);
		int val2 = CastUtil.ParseInt(ver[2]);

		if (mMajor < val0) return -1;
		if (mMajor > val0) return 1;
		if (mMinor < val1) return -1;
		if (mMinor > val1) return 1;
		if (mRelease < val2) return -1;
		if (mRelease > val2) return 1;
		return 0;
	}

	/// <summary>
	/// The three numbers change only when the string has exactly three parts, and the build changes
	/// only when it is above zero.
	/// </summary>
	public void SetVersion(string version, int build)
    {
		string[] ver = version.Split('.');
		if (ver.Length == 3)
        {
			mMajor = CastUtil.ParseInt(ver[0]);
			mMinor = CastUtil.ParseInt(ver[1]);
			mRelease = CastUtil.ParseInt(ver[2]);
		}

		if (build > 0) mBuild = build;
	}
}
