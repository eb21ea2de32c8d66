/*
 * Drives one NPC speech bubble. OpenByType fills the name, icon and text, restarts the typewriter
 * effect and plays one of three opening animations. When the typewriter finishes, its callback
 * runs Close, which plays the close animation and hides the text. One frame later Close asks the
 * talk panel for the next line. Close clears the callback, and the next OpenByType sets it again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class NPCTalkScript : MonoBehaviour
{
    public enum EPos
    {
        ELeft,
        ERight,
        ELimit
    }
    #region 生成信息
    public EPos Pos;
    public GameObject CloseBtn;
    public GameObject OpenNormal;
    public GameObject OpenSmooth;
    public GameObject OpenShock;
    public UILabel Name;
    public UISprite Icon;
    public CustomWriterEffect WriterEffector;
    #endregion

    public void Start()
    {
        if (WriterEffector != null)
        {
            // The typewriter is linked to Close only when an effector is assigned.
            WriterEffector.mCallBack = Close;
        }
    }

    public void Close()
    {
        // DontRequireReceiver keeps SendMessage from logging an error when the button has no Play
        // handler.
        CloseBtn.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
        WriterEffector.SetVisible(false);
        WriterEffector.mCallBack = null;
        StartCoroutine(Wait2S());
    }

    /// <summary>
    /// Waits only until the end of the current frame before the talk panel shows its next line.
    /// </summary>
    public IEnumerator Wait2S()
    {
        yield return new WaitForEndOfFrame();
        Gameplay.BehaviourLocator<Gameplay.TalkPanel, UISystem.TalkBhvr>.GetInstance().ShowNextLine();
    }

    public void OpenByType(Gameplay.TalkPanel.EOpenType param, string name, string iconString, string text)
    {
        Name.text = name;
        UISystem.UITools.FillSprite(Icon, iconString);
        WriterEffector.GetComponent<UILabel>().text = text;
        WriterEffector.Reset();
        WriterEffector.SetVisible(true);
        WriterEffector.mCallBack = Close;
        // Only the three listed open types play an opening animation; any other value plays none.
        switch (param)
        {
            case Gameplay.TalkPanel.EOpenType.ENormal:
                OpenNormal.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                break;
            case Gameplay.TalkPanel.EOpenType.EShock:
                OpenShock.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                break;
            case Gameplay.TalkPanel.EOpenType.ESmooth:
                OpenSmooth.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
