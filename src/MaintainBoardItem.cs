/*
 * Lays out one maintenance-board entry: a title, content text, and an optional icon stretched to
 * the entry's height. Awake caches the starting layout. SetBoardData restores that layout and
 * starts a coroutine that, at the end of the frame, fills the text, resizes the icon, shifts the
 * labels and sends Refill upwards from the parent. UpdateUI replays the current data the same way.
 */
using UnityEngine;
using System.Collections;
using CSVData;

public class MaintainBoardItem : MonoBehaviour, ObNPMemberBase
{
    public UILabel Title;
    public UILabel Content;
    public UISprite Icon;
    private MaintainBoardCsv.MaintainBoardData CurData;
    private Vector3 SrcIconScale;
    private Vector3 SrcIconPos;

    private Vector3[] mPosCache;
    private Transform[] TransArray;

    /// <summary>
    /// Must run before SetBoardData, which restores the layout from these caches.
    /// </summary>
    public void Awake()
    {
        TransArray = new Transform[2];
        TransArray[0] = Title.transform;
        TransArray[1] = Content.transform;
        mPosCache = new Vector3[2];
        for (int i = 0; i < TransArray.Length; ++i)
        {
            mPosCache[i] = TransArray[i].localPosition;

        }
        if (Icon != null)
        {
            SrcIconScale = Icon.transform.localScale;
            SrcIconPos = Icon.transform.localPosition;
        }
    }

    public void SetBoardData(MaintainBoardCsv.MaintainBoardData data)
    {
        // Restoring the cached scale and positions first keeps repeated calls from stacking
        // earlier offsets.
        if (Icon != null)
        {
            Icon.transform.localScale = SrcIconScale;
            Icon.transform.localPosition = SrcIconPos;
        }
        for (int i = 0; i < TransArray.Length; ++i)
        {
            TransArray[i].localPosition = mPosCache[i];
        }


        CurData = data;

        StartCoroutine(SetData(false));
    }

    IEnumerator SetData(bool flag)
    {
        yield return new WaitForEndOfFrame();
        Title.text = CurData.Title;
        if (!string.IsNullOrEmpty(CurData.Content))
        {
            // Table text marks line breaks as {n}. Empty content leaves the label's previous text
            // in place.
            Content.text = CurData.Content.Replace("{n}","\n");
        }

        Vector3 iconOriginalScale = Vector3.one;
        float offsetY = 0;
        if (Icon != null)
        {
            iconOriginalScale = Icon.transform.localScale;
            // The icon's y scale becomes the height of all widgets under this item, and the labels
            // move by half the change. With an original of 100 and a new value of 160, offsetY is
            // -30, which raises each label's y by 30.
            Icon.transform.localScale = new Vector3(Icon.transform.localScale.x, NGUIMath.CalculateRelativeWidgetBounds(this.transform).size.y, Icon.transform.localScale.z);
            offsetY = (iconOriginalScale.y - Icon.transform.localScale.y) * 0.5f;
        }

        for (int index = 0; index < TransArray.Length; ++index)
        {
            TransArray[index].localPosition = new Vector3(TransArray[index].localPosition.x, TransArray[index].localPosition.y - offsetY,
                                                        TransArray[index].localPosition.z);
        }
        Content.text = Content.text + "\n";
        transform.parent.SendMessageUpwards("Refill", SendMessageOptions.DontRequireReceiver);
    }

    public void UpdateUI()
    {
        SetBoardData(CurData);
    }
}
