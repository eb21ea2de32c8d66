using UnityEngine;
using UISystem;

/// <summary>
/// The widgets of the TipView window's prefab.
/// </summary>
public class TipBhvr : UIBehavior
{
    public Transform TipRoot;
    public UISprite Icon;
}
