/*
 * Sits on a list row and forwards clicks, double-clicks and hover changes to the row's parent
 * object through SendMessage, passing the row itself. The parent needs methods named
 * OnListItemClick, OnListItemDoubleClick, OnListItemMouseEnter and OnListItemMouseOut; with
 * Unity's default options, SendMessage logs an error when no receiver exists.
 */
using UnityEngine;

public class UIGridChildItem : MonoBehaviour
{

    public bool Visible = false;

    public UIToggle Checkbox;

    public UIButton Button;

    public int[] SortKeys = new int[2];

    /// <summary>
    /// NormalList assigns this number when it creates the row and uses it as the row's identity.
    /// </summary>
    public int SeqIndex;

    void OnClick()
    {
        if (gameObject.transform.parent != null)
        {
            if (gameObject.transform.parent.gameObject != null)
            {
                gameObject.transform.parent.gameObject.SendMessage("OnListItemClick", this);
            }
        }
    }

    void OnDoubleClick()
    {
        if (gameObject.transform.parent != null)
        {
            if (gameObject.transform.parent.gameObject != null)
            {
                gameObject.transform.parent.gameObject.SendMessage("OnListItemDoubleClick", this);
            }
        }
    }

    /// <summary>
    /// A true flag is sent as mouse-enter and a false flag as mouse-out, and both are sent only
    /// when the row has a parent.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            if (gameObject.transform.parent != null)
            {
                if (gameObject.transform.parent.gameObject != null)
                {
                    gameObject.transform.parent.gameObject.SendMessage("OnListItemMouseEnter", this);
                }
            }
        }
        else
        {
            if (gameObject.transform.parent != null)
            {
                if (gameObject.transform.parent.gameObject != null)
                {
                    gameObject.transform.parent.gameObject.SendMessage("OnListItemMouseOut", this);
                }
            }
        }
    }

}
