/*
 * Renders a score-flash message through an NGUI UILabel, serving as a template that is cloned
 * under a parent and then driven by message updates. Awake finds the label and records the
 * starting scale, and Start computes the pixel size adjustment. CreateInstance copies this object
 * under a parent on the parent's layer. Initialize, GetSize and UpdateMessage then push the
 * message's text, pivot, colour, position, scale and rotation into the label and transform.
 */
using UnityEngine;
using DorlaVio.Common.UI;

[ExecuteInEditMode]
public class ScoreFlashRendererNGUI : DorlaVio.ScoreFlashComponent.ScoreFlashRendererBase
{
    public UILabel nguiLabel;

    public bool canUpdateColor = true;
    
    /// <summary>
    /// Scale captured in Awake; UpdateMessage multiplies it by the message scale, so scaling is
    /// relative to the authored size.
    /// </summary>
    Vector3 originalScale;

    /// <summary>
    /// Converts message positions into NGUI units; stays 1 until InitializeRenderer runs.
    /// </summary>
    float pixelSizeAdjustment = 1f;

    public void Awake ()
    {
        if(nguiLabel == null)
        {
            // Trying to auto-set the label
            nguiLabel = GetComponentInChildren<UILabel>();
            if(nguiLabel == null)
            {
                // Falls back to a label on this object; the warning is logged whether or not this
                // lookup finds one.
                nguiLabel = GetComponent<UILabel>();
                Debug.LogWarning("No UILabel was provided: please add one as a child of this, add one to this object, or provide a reference to this component.");
            }
        }

        originalScale = transform.localScale;
    }

    public void Start ()
    {
        InitializeRenderer ();
    }

    public void InitializeRenderer()
    {
        UpdatePixelSizeAdjustment ();
    }

    void UpdatePixelSizeAdjustment()
    {
        pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(nguiLabel.gameObject);
    }

    public override bool UsesGUISkin {
        get { return false; }
    }

    public override bool RequiresCustomParent {
        get { return true; }
    }

    public override DorlaVio.ScoreFlashComponent.ScoreFlashRendererBase CreateInstance(Transform parent)
    {
        // Layers are set before cloning so the copy made by AddChild inherits the parent's layer.
        gameObject.layer = parent.gameObject.layer;
        
        if (nguiLabel != null)
        {
            if (nguiLabel.gameObject != null)
            {
                nguiLabel.gameObject.layer = parent.gameObject.layer;
            }
        }

        DorlaVio.ScoreFlashComponent.ScoreFlashRendererBase r =
            NGUITools.AddChild(parent.gameObject, gameObject)
                .GetComponent<ScoreFlashRendererNGUI>();

        return r;
    }

    public override void Initialize(DorlaVio.ScoreFlashComponent.ScoreMessage msg)
    {
        // Width is forced only when the label lives on another object, not this one.
        if(GetComponent<UILabel>() == null)
        {
             nguiLabel.width = (int)msg.MaxWidth;    
        }

        nguiLabel.text = msg.Text;
        nguiLabel.pivot = (UIWidget.Pivot)NGAlignment.ConvertAlignment(msg.InnerAnchor, NGAlignment.AlignmentType.NGUI);
    }

    public override Vector2 GetSize(DorlaVio.ScoreFlashComponent.ScoreMessage msg)
    {
        // The text is set first so the returned size is read with this message's text in the
        // label.
        nguiLabel.text = msg.Text;

        return new Vector2(nguiLabel.width, nguiLabel.height);
    }
    public override void UpdateMessage(DorlaVio.ScoreFlashComponent.ScoreMessage msg)
    {
        nguiLabel.enabled = msg.IsVisible;
        nguiLabel.text = msg.Text;
        
        if (canUpdateColor)
        {
            nguiLabel.color = msg.CurrentTextColor;
        }

        // The label is pinned to this object's origin, so only this transform carries the
        // position.
        nguiLabel.transform.localPosition = Vector2.zero;

        // Y is negated to flip the message's vertical axis; position (10, 20) with adjustment 2
        // gives local (20, -40).
        Vector3 pos = new Vector3(msg.Position.x * pixelSizeAdjustment,
                                  -msg.Position.y * pixelSizeAdjustment);
        transform.localPosition = pos;
        transform.localScale = msg.Scale * originalScale;
        transform.localRotation = Quaternion.Euler(0f, 0f, -msg.Rotation);
    }
}
