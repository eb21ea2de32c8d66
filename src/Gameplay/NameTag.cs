/*
 * Plain data for a displayed name: text, prefix, suffix, highlight flag, two PvpScrollView colors
 * and a level, all set by the constructor.
 */
namespace Gameplay
{
	public sealed class NameTag : ObClassBase
	{
		/// <summary>
		/// Overwrites the string.Empty initializers, so a null argument leaves that field null.
		/// </summary>
		public NameTag(string text, string prefix, string suffix, bool isHighlighted, PvpScrollView.NameColor primaryColor, PvpScrollView.NameColor secondaryColor, int level)
		{
			Text = text;
			Prefix = prefix;
			Suffix = suffix;
			IsHighlighted = isHighlighted;
			PrimaryColor = primaryColor;
			SecondaryColor = secondaryColor;
			Level = level;
		}
		public string Text = string.Empty;
		public string Prefix = string.Empty;
		public string Suffix = string.Empty;
		public bool IsHighlighted;
		public PvpScrollView.NameColor PrimaryColor;
		public PvpScrollView.NameColor SecondaryColor;
		public int Level;
	}
}
