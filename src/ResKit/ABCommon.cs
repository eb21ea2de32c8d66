namespace ResKit
{
	public delegate void OnAllLoadFinish();
	public delegate void OnLoadProgressChagne(float progress);
	/// <summary>
	/// These are groups for loaded resources. ResType says whether a resource comes from an
	/// AssetBundle or from Resources.
	/// </summary>
	public enum ResGroup
	{
		Static,
		GameUI,
		Weapon,
		CharEffect,
		Sound,
		Mesh,
		GamePlay,
		Sence,
		Strip,
		UISceneGroup,
		Core
	}
	public enum ResType
	{
		AssetsBundle,
		Resource,
		File
	}
	public enum SceneType
	{
		LocalGame,
		UI
	}
}
