/*
 * Animates a UISlider and a "value/max" label from zero up to a target over duration seconds. Play
 * stores the target, works out the fill fraction, sizes the background and starts the timer.
 * Update then advances everything each frame until duration has passed, and snaps to the exact
 * final state. Pressing T replays the animation with the current values.
 */
using UnityEngine;

public class TransbleSlider : MonoBehaviour
{
    public UISlider Slider;
    public UILabel Label;

    /// <summary>
    /// 数值，默认500
    /// </summary>
    public int value = 500;
    /// <summary>
    /// 最大值，默认是1000
    /// </summary>
    public int MaxValue = 1000;
    /// <summary>
    /// 进度条的长度（像素）
    /// </summary>
    public int sliderSizeInPixel = 0;
    /// <summary>
    /// 过渡时间
    /// </summary>
    public float duration = 0.5f;
    /// <summary>
    /// 过渡时间计时器
    /// </summary>
    private float timePassed = 0;
    /// <summary>
    /// 进度条的做标值
    /// </summary>
    private float sliderValue = 0;
    /// <summary>
    /// 是否开始计时
    /// </summary>
    private bool isTick = false;

    public void Play(int value, int max, int sliderSizeInPixel)
    {
        this.value = value;
        this.MaxValue = max;
        // The fraction is capped at 1 and avoids dividing by zero. For example, 300 of 1000 gives
        // 0.3, 1500 of 1000 gives 1, and 0 of 0 gives 1 because 0 < 0 is false.
        float sliderValue = value < max ? ((float)value / max) : 1;

        this.timePassed = 0;
        this.sliderValue = sliderValue;
        this.sliderSizeInPixel = sliderSizeInPixel;

        Slider.backgroundWidget.width = sliderSizeInPixel;
        Slider.value = 0;
        isTick = true;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            Play(value, MaxValue, sliderSizeInPixel);
        }

        if (isTick)
        {
            this.timePassed += Time.deltaTime;
            if (timePassed <= duration)
            {
                float percent = timePassed / duration;
                // The foreground width grows to the full pixel size whatever the fraction is,
                // while Slider.value only climbs to sliderValue. For example, halfway through with
                // value 300 and max 1000, the slider value is 0.15 and the label shows "150/1000".
                int fw = (int)(sliderSizeInPixel * percent);
                Slider.foregroundWidget.width = fw;
                Slider.value = percent * sliderValue;

                Label.text = string.Format("{0}/{1}", Mathf.RoundToInt(value * percent), MaxValue);
            }
            else
            {
                // The last tick writes the exact final numbers, so rounding in the interpolated
                // frames never shows at rest.
                Slider.foregroundWidget.width = sliderSizeInPixel;
                Slider.value = sliderValue;
                Label.text = string.Format("{0}/{1}", value, MaxValue);
                isTick = false;
            }
        }
    }
}
