/*
 * Shows a guide by activating GuideParent, which defaults to this object, and lifting GuideBtn
 * above it. To do that it moves the button under GuideParent and sets the button panel's depth one
 * higher than the parent panel's, after saving the original parent and depth. Hide deactivates
 * GuideParent and puts the saved parent and depth back, so Show must run before Hide.
 */
using System;
using UnityEngine;

public class UIGuideBase : MonoBehaviour
{
    //  引导事件名称
    public String GuideName;
    //  引导父类面板的引导
    public GameObject GuideParent;
    //  引导按钮
    public GameObject GuideBtn;
    //  引导按钮原始父类
    private Transform BtnParent;
    //  引导按钮原始depth
    private UIPanel parentPanel;
    //  引导按钮原始GuidePanel
    private UIPanel GuidePanel;
    //  引导按钮原始depth
    private int originalDepth;

    public void Show()
    {
        //  当引导的父类为空的时候
        if (GuideParent == null)
        {
            GuideParent = this.gameObject;
        }
        //  激活父界面
        GuideParent.SetActive(true);

        // Both GuideParent and GuideBtn need a UIPanel. For example, a parent panel at depth 5
        // puts the button's panel at 6, so the button draws above the guide.
        if (GuideBtn != null)
        {
            //  保存按钮原始父类
            BtnParent = GuideBtn.transform.parent;
            //  获取父类的UIPanel
            parentPanel = GuideParent.GetComponent<UIPanel>();
            //  获取子类的UIPanel
            GuidePanel = GuideBtn.GetComponent<UIPanel>();
            //  设置原始depth
            originalDepth = GuidePanel.depth;
            //  设置depth
            GuidePanel.depth = parentPanel.depth + 1;

            //  将引导按钮的父类设为引导的父类
            GuideBtn.transform.parent = GuideParent.transform;
        }

    }

    public void Hide()
    {
        //  禁用父界面
        GuideParent.SetActive(false);

        if (GuideBtn != null)
        {
            //  恢复按钮原始父类
            GuideBtn.transform.parent = BtnParent;
            //  恢复原始depth
            GuidePanel.depth = originalDepth;
        }

    }
}
