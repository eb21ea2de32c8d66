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
		CSV,
		UI,
		Weapon,
		Effect,
		Sound,
		Mesh,
		GamePlay,
		Scene
	}
	public enum ResType
	{
		AssetBundleRes,
		ResourceRes
	}
	public enum SceneType
	{
		Scene,
		UIScene
	}
}
