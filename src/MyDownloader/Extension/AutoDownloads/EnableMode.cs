/*
 * Serializable modes numbered 1 to 3, so the default value 0 matches no member.
 */
using System;
namespace MyDownloader.Extension.AutoDownloads
{
	[Serializable]
	public enum EnableMode
	{
		Active = 1,
		ActiveWithLimit,
		Disabled = 3
	}
}
