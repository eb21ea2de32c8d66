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
		Core,
		// Other names the loaders use for the same groups.
		Common = Static,
		DEFAULT = Static,
		Default = Static,
		ERG_Sound = Sound,
		WeaponOutward = Weapon,
		Character = Mesh,
		Char = Mesh,
		BodyShape = Mesh,
		Head = Mesh,
		ab_pawnObjs = Mesh,
		ResGroupType_Param = Mesh,
		Game = GamePlay,
		Battle = GamePlay,
		SCENE = Sence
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
		UI,
		// A scene added on top of the current one is a UI scene; a world is a game scene.
		ChangeSceneAdditive = UI,
		World = LocalGame
	}
}
