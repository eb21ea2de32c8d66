using UnityEngine;

/// <summary>
/// A plain holder of references for one component row. It contains no logic.
/// </summary>
public class EquipComponentItem : MonoBehaviour {

	/// <summary>
	/// The icon.
	/// </summary>
	public UISprite ComponentIcon;

	/// <summary>
	/// The level.
	/// </summary>
	public UILabel Level;

	/// <summary>
	/// The attr title.
	/// </summary>
	public UILabel AttrTitle;

	/// <summary>
	/// The attr number.
	/// </summary>
	public UILabel AttrNumber;

    public GameObject IsLvlUpable;
}
