using UnityEngine;

//循环文字打印效果
public class LoopTypeWriteEffect : MonoBehaviour, ObNPMemberBase
{
    /// <summary>
    /// Characters per second display rate.
    /// </summary>
    public int charsPerSecond = 50;
    public float DelayRestartTime = 1.5f;
    // 如果delaytime大于0，即代表还没有到载入的时间
    private float _DelayTime;
    /// <summary>
    /// Whether the labelTypeWriter is drawing.
    /// </summary>
    private bool _Playing = false;
    UILabel _label;
    string _finalText;
    int _currentOffset = 0;
    float _nextCharTimestamp = 0f;

    /// <summary>
    /// Stop() or Hide() or Enable(false) 时候重置参数
    /// </summary>
    public void Stop()
    {
        if (_label != null)
        {
            _label.text = _finalText;
        }
        _label = null;

        _Playing = false;
        // A negative value means no pause; Update waits while it is zero or more.
        _DelayTime = -1;

        _currentOffset = 0;
    }
    public void Play()
    {
        _Playing = true;
    }

    public void Update()
    {
        if (!_Playing)
        {
            return;
        }
        if (_DelayTime >= 0)
        {
            _DelayTime -= Time.deltaTime;
            return;
        }

        if (_label == null)
        {
            //把单子text变成有rich和format和convert效果
            _label = GetComponent(typeof(UILabel)) as UILabel;
            _label.supportEncoding = true;
            _label.symbolStyle = NGUIText.SymbolStyle.Uncolored;
            // Wrapping once up front makes each typed prefix break lines where the full text will.
            _label.Wrap(_label.text, out _finalText);
        }

        if (_currentOffset < _finalText.Length)
        {
            if (_nextCharTimestamp <= Time.time)
            {
                // Kept at least 1 so the delay below never divides by zero.
                charsPerSecond = Mathf.Max(1, charsPerSecond);

                // Delay until the next droplet is supposed to show up
                float delay = 1f / charsPerSecond;

                // Automatically delay after certain characters
                char ch = _finalText[_currentOffset];
                if (ch == '.' || ch == '!' || ch == '?' || ch == '\n')
                {
                    // At 50 per second a character waits 0.02 s, and after '.', '!', '?' or a
                    // newline 0.22 s.
                    delay *= 11;
                }

                _nextCharTimestamp = Time.time + delay;

                // Append the next character
                _label.text = _finalText.Substring(0, ++_currentOffset);
            }
        }
        else
        {
            _currentOffset = 0;
            // The full text stays shown for DelayRestartTime seconds before typing restarts from
            // the first character.
            _DelayTime = DelayRestartTime;
        }
    }
}
