/*
 * Typewriter effect for the UILabel on the same object. It wraps the label text once, then reveals
 * it one character at a time at charsPerSecond, with four times the delay at newlines, periods and
 * exclamation marks. Once all text shows, it waits DelayHideTime seconds, hides and calls
 * mCallBack; SetFinish skips ahead, or ends at once if typing is done.
 */
using UnityEngine;

public class CustomWriterEffect : MonoBehaviour, ObNPMemberBase
{
	public delegate void     TriggerNextTip();
	public TriggerNextTip    mCallBack = null;
	public int  charsPerSecond = 30;

	public float DelayHideTime = 1;

	private UILabel _label;
	private string _fullText;
	private float    mTimeForDestroy = 0;
	public bool      IsHide {
		get {
			return _IsHide;
		}
		set {
			_IsHide = value;
		}
	}
	private bool     _IsHide = false;
	private int charCount = 0;
	private float nextChar = 0f;
	private bool _IsInit = true;

	public void SetFinish()
	{
		if (_IsHide)
			return;
		// The first call jumps to the last character and leaves Update to reveal it; a later call
		// hides and fires the callback.
		if( charCount < _fullText.Length - 1 )
		{
			charCount = _fullText.Length - 1;
		}
		else if( mCallBack != null )
		{
			IsHide = true;
			mTimeForDestroy = 1;
			mCallBack();
		}
	}

	public bool IsFinish {
		get { return charCount >= _fullText.Length; }
		set {
			if (value)
			{
				charCount = _fullText.Length - 1;
			}
		}
	}

	public void Reset()
	{
		mTimeForDestroy = 0;
		charCount = 0;
		_label = GetComponent<UILabel>();
		_label.supportEncoding = true;
		_label.symbolStyle = NGUIText.SymbolStyle.Uncolored;
		bool result = _label.Wrap(_label.text, out _fullText);
	}

	public void SetVisible(bool param)
	{
		this.IsHide = param == false;
	}

	/// <summary>
	/// A frame with no label only wraps the text, and typing starts on the next frame.
	/// mTimeForDestroy holds the time typing finished, with 0 meaning not yet. Example: 30
	/// characters per second gives 1/30 s per character and 4/30 s after a period.
	/// </summary>
	public void Update()
	{
		if (!_IsInit)
			return;
		if (_label == null)
		{
			_label = GetComponent<UILabel>();
			_label.supportEncoding = true;
			_label.symbolStyle = NGUIText.SymbolStyle.Uncolored;
			bool result = _label.Wrap(_label.text, out _fullText);
		}
		else
		{
			if (IsHide)
				return;
			// Continue typing
			if (charCount < _fullText.Length)
			{
				// Periods and end-of-line characters should pause type writer a bit
				if (nextChar <= Time.realtimeSinceStartup)
				{
					charsPerSecond = Mathf.Max(1, charsPerSecond);
					float delay = 1f / charsPerSecond;
					char c = _fullText[charCount];
					if (c == '\n' || c == '\r' || c == '.' || c == '!')
						delay *= 4f;
					nextChar = Time.realtimeSinceStartup + delay;
					_label.text = _fullText.Substring(0, ++charCount);
				}
			}
			else if( mTimeForDestroy > 0 && Time.realtimeSinceStartup - mTimeForDestroy > DelayHideTime )
			{
				if( mCallBack != null )
				{
					IsHide = true;
					mTimeForDestroy = 0;
					mCallBack();
				}
			}
			else if( mTimeForDestroy <= 0)
				mTimeForDestroy = Time.realtimeSinceStartup;
		}
	}
}
