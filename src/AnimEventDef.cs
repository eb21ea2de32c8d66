/// <summary>
/// One animation event definition of an AnimNotifyListObj asset; the asset gives its content.
/// </summary>
[System.Serializable]
public class AnimEventDef
{
}
