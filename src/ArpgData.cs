/*
 * Keeps the client's settings as an array of 16 bytes, one per ConfigEnum index, and persists it
 * with NGUITools under the key configFile. The ConfigData singleton loads that array on first
 * access. When the array is missing or invalid it falls back to defaults through Reset; otherwise
 * it applies language, graphics and sound from it. The SetValue overloads all funnel into one byte
 * setter, which checks the 0-100 range and runs side effects for game volume and the fixed fire
 * button. Saving happens only through SaveData or the methods that call it. EffectBox downloads a
 * list of resources through ResKit.ObjCache and returns a random GameObject from those it loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class ConfigData
{
	/// <summary>
	/// Key passed to both NGUITools.Save and NGUITools.Load, so every read and write of the
	/// settings goes through it.
	/// </summary>
	public const string configFile						= "config";

	/// <summary>
	/// Created lazily by Instance; nothing here clears it, so one object serves the whole run.
	/// </summary>
	private static ConfigData instance;

	/// <summary>
	/// One byte per ConfigEnum slot, indexed by the enum value. The volume and sensitivity slots
	/// hold percentages 0-100; the other slots hold 0/1 or small enum values. LoadData replaces the
	/// whole array.
	/// </summary>
	private byte[] configBytes;
	/// <summary>
	/// Localization keys in ELanguages order, so index 0 is the Chinese entry and index 1 the
	/// English one.
	/// </summary>
	private string[] languages				= new string[] { "GameUI.Language.Chinese", "GameUI.Language.English" };
	private Shader lowShader, highShader;
	/// <summary>
	/// Materials this object switched to the low shader, so a later OnChangeGraphicQuality can
	/// still find them after their shader name no longer matches.
	/// </summary>
	private HashSet<Material> lowMaterials	= new HashSet<Material>();

	public enum ELanguages
	{
		EChinese							= 0,
		EEnglish							= 1,
		/// <summary>
		/// CN and EN are aliases with the same values, so either name reads and writes the same
		/// language index.
		/// </summary>
		CN									= EChinese,
		EN									= EEnglish,
		ELimit								= 2,
	}

	/// <summary>
	/// Stored in configBytes as the member's numeric value: Low 0, Medium 1, High 2.
	/// </summary>
	public enum GraphicQuality
	{
		Low,
		Medium,
		High,
	}

	/// <summary>
	/// Each member's value is the index of its byte in configBytes, and ELimit (16) is the array
	/// size. The aliases below share indices. For example, AutoSight, MagnetismStrength, CE_AutoAim
	/// and CE_AutoAimCorrect all read and write byte 3, and Auto_Aim shares byte 10 with
	/// EAutoFireSnipingRifle.
	/// </summary>
	public enum ConfigEnum
	{
		EBGMusicVolume						= 0,	//BGM音量
		EGameVolume							= 1,	//游戏音量
		EMute								= 2,	//静音
		EAimAssistSensitivity				= 3,	//助瞄灵敏度
		EAimSensitivity						= 4,	//子弹瞄准偏移灵敏度
		ELeftHand							= 5,	//左手持枪
		EGraphicQuality						= 6,	//画面质量
		ELanguage							= 7,	//语言
		EAutoFire							= 8,	//一直开枪
		EIsFixFireBtn						= 9,	//是否是固定开火键
		EAutoFireSnipingRifle				= 10,	//是否默认阳井狙一直开枪(没有位选项)
		EEnergyRecive						= 11,	//是否接收精力
		EVipDisplay							= 12,	//显示VIP
		EEnergyMsg							= 13,	//每日精力……
		EFreeExpCard						= 14,	//经验卡免费广告…
		EEventMsg							= 15,	//活动，排行榜、鸡蛋…
		ELimit								= 16,	//参数数量限制
		ConfigMusicVolume					= EBGMusicVolume,
		ConfigVolume						= EGameVolume,
		ConfigIsVolumeOn					= EMute,
		Language							= ELanguage,
		SNIPINGRIFLE_WMD_AUTO_FIRE			= EAutoFireSnipingRifle,
		Auto_Aim							= EAutoFireSnipingRifle,
		AutoSight							= EAimAssistSensitivity,
		MagnetismStrength					= EAimAssistSensitivity,
		CE_AutoAim							= EAimAssistSensitivity,
		CE_AutoAimCorrect					= EAimAssistSensitivity,
		eET_GameSetting_FilterEffects		= EGraphicQuality,
		bIsEditorEnum						= ELeftHand,
	}

	/// <summary>
	/// Allocates a zeroed array so GetValue has something to index before LoadData replaces it.
	/// </summary>
	private ConfigData()
	{
		configBytes							= new byte[(int)ConfigEnum.ELimit];
	}

	/// <summary>
	/// The field is assigned before LoadData runs. So when OnChangLanguageNotify calls Instance
	/// during loading, it gets this same object instead of building another.
	/// </summary>
	public static ConfigData Instance
	{
		get
		{
			if (instance == null)
			{
				instance					= new ConfigData();
				instance.LoadData();
			}

			return instance;
		}
	}

	public string[] Languages
	{
		get
		{
			return languages;
		}
		// The setter ignores its value; the getter hands out the array itself, not a copy.
		private set
		{
			;
		}
	}

	public void Init()
	{

	}

	/// <summary>
	/// Writes defaults into slots 0 to 10, applies the language, pushes energy and VIP defaults to
	/// the server when a GameContext exists, then saves. Slots 11 to 15 keep their current bytes,
	/// or zero if the array was just reallocated. For example, after Reset, GetPercent(EGameVolume)
	/// is 0.5 and EGraphicQuality holds 2 (High).
	/// </summary>
	public void Reset()
	{
		// Replaces a missing or short array with a fresh 16-byte one, which starts zeroed, so any
		// old values are discarded.
		if (configBytes == null)
			configBytes						= new byte[(int)ConfigEnum.ELimit];
		if (configBytes.Length < (int)ConfigEnum.ELimit)
			configBytes						= new byte[(int)ConfigEnum.ELimit];
		configBytes[(int)ConfigEnum.EBGMusicVolume]= 50;
		configBytes[(int)ConfigEnum.EGameVolume]	= 50;
		configBytes[(int)ConfigEnum.EMute]			= 0;
		configBytes[(int)ConfigEnum.EAimAssistSensitivity]= 50;
		configBytes[(int)ConfigEnum.EAimSensitivity]= 50;
		configBytes[(int)ConfigEnum.ELeftHand]		= 0;
		configBytes[(int)ConfigEnum.EGraphicQuality]= (byte)GraphicQuality.High;
		
		// Taken from the channel region, not the device locale; see GetSystemLanguageIndex.
		configBytes[(int)ConfigEnum.ELanguage]		= (byte)GetSystemLanguageIndex();
		configBytes[(int)ConfigEnum.EAutoFire]		= 0;

		//锁座的瞄准模式
		byte oldValue					= configBytes[(int)ConfigEnum.EIsFixFireBtn];
		configBytes[(int)ConfigEnum.EIsFixFireBtn]		= 0;
		byte newValue					= configBytes[(int)ConfigEnum.EIsFixFireBtn];
		// Compares before and after so the fire-button hook runs only on a real change. With the
		// default 0 the hook takes no action anyway, since it acts only on 1.
		if (oldValue != newValue)
		{
			OnChanageFixFire(newValue);
		}

		//默认阳井狙一直开枪
		configBytes[(int)ConfigEnum.EAutoFireSnipingRifle]		= 0;

		// The energy and VIP defaults are pushed only when a GameContext exists; otherwise this
		// step is skipped.
		if (GameContext.GetInstance() != null)
		{
			GameContext.GetInstance().g_EnergyRule	= 1;
			GameContext.GetInstance().ShowVipInfo	= 0;

			// Sends Count 1 with the same energy and VIP values just written into GameContext
			// above.
			PlayerUpdatePacket dto						= new PlayerUpdatePacket();
			dto.Count 							= 1;
			dto.ConfigUpdate.mIsGiveEnergy				= 1;
			dto.ConfigUpdate.mIsShowVipInfo				= 0;
			NetworkDispatcher.Send(dto);
		}

		// Language is applied before saving, so the loaded text matches the bytes just written.
		OnChangLanguageNotify();
		SaveData();
	}

	//隐藏的改键模式的默认值
	public void HideReset()
	{
		// Restores slots 0 to 10 from the saved config, dropping any in-memory changes made since
		// the last SaveData; slots 11 to 15 keep their current bytes. Each slot calls
		// NGUITools.Load again, and the saved data must hold at least 11 bytes for the indexing
		// below to succeed.
		if (configBytes == null)
			configBytes	= new byte[(int)ConfigEnum.ELimit];
		if (configBytes.Length < (int)ConfigEnum.ELimit)
			configBytes	= new byte[(int)ConfigEnum.ELimit];
		configBytes[(int)ConfigEnum.EBGMusicVolume]			= NGUITools.Load(configFile)[(int)ConfigEnum.EBGMusicVolume];
		configBytes[(int)ConfigEnum.EGameVolume]			= NGUITools.Load(configFile)[(int)ConfigEnum.EGameVolume];
		configBytes[(int)ConfigEnum.EMute]					= NGUITools.Load(configFile)[(int)ConfigEnum.EMute];
		configBytes[(int)ConfigEnum.EAimAssistSensitivity]	= NGUITools.Load(configFile)[(int)ConfigEnum.EAimAssistSensitivity];
		configBytes[(int)ConfigEnum.EAimSensitivity]		= NGUITools.Load(configFile)[(int)ConfigEnum.EAimSensitivity];
		configBytes[(int)ConfigEnum.ELeftHand]				= NGUITools.Load(configFile)[(int)ConfigEnum.ELeftHand];
		configBytes[(int)ConfigEnum.EGraphicQuality]		= NGUITools.Load(configFile)[(int)ConfigEnum.EGraphicQuality];

		configBytes[(int)ConfigEnum.ELanguage]				= NGUITools.Load(configFile)[(int)ConfigEnum.ELanguage];
		configBytes[(int)ConfigEnum.EAutoFire]				= NGUITools.Load(configFile)[(int)ConfigEnum.EAutoFire];

		//锁座的瞄准模式
		byte oldValue											= configBytes[(int)ConfigEnum.EIsFixFireBtn];
		configBytes[(int)ConfigEnum.EIsFixFireBtn]				= NGUITools.Load(configFile)[(int)ConfigEnum.EIsFixFireBtn];
		byte newValue											= configBytes[(int)ConfigEnum.EIsFixFireBtn];
		if (oldValue != newValue)
		{
			OnChanageFixFire(newValue);
		}

		//默认阳井狙一直开枪
		configBytes[(int)ConfigEnum.EAutoFireSnipingRifle] = NGUITools.Load(configFile)[(int)ConfigEnum.EAutoFireSnipingRifle];
		// Reloads the text for the language byte that came back, then writes the array back out.
		OnChangLanguageNotify();
		SaveData();
	}

	/// <summary>
	/// CN, and any region not listed, maps to Chinese (0); only Global maps to English (1).
	/// </summary>
	private int GetSystemLanguageIndex()
	{
		switch(ClientDef.ChannelRegion)
		{
		case ClientDef.ChannelRegionCode.CN:
			return (int)ELanguages.EChinese;
		case ClientDef.ChannelRegionCode.Global:
			return (int)ELanguages.EEnglish;
		default:
			return (int)ELanguages.EChinese;
		}
	}

	/// <summary>
	/// Returns the raw byte as an int in 0-255, or -1 when the index lies outside the array. The
	/// first check lets ELimit (16) through, and the length check then returns -1 for it on a
	/// 16-byte array. For example, GetValue(MagnetismStrength) reads byte 3.
	/// </summary>
	public int GetValue(ConfigEnum param)
	{
		if (((int)param < (int)ConfigEnum.EBGMusicVolume) || ((int)param > (int)ConfigEnum.ELimit))
			return -1;

		var index							= (int)param;
		if (configBytes.Length <= index)
			return -1;

		return configBytes[index];
	}

	/// <summary>
	/// Divides by 100, so a stored 50 gives 0.5 and the error value -1 gives -0.01.
	/// </summary>
	public float GetPercent(ConfigEnum param)
	{
		int value							= this.GetValue(param);
		return value / 100.0f;
	}

	/// <summary>
	/// Formats the raw value, so 75 gives "75%" and an error gives "-1%".
	/// </summary>
	public string GetStringPercent(ConfigEnum param)
	{
		return string.Format("{0}%", this.GetValue(param));
	}

	/// <summary>
	/// Stores the byte only when it is 100 or less; otherwise it returns without change. Nothing is
	/// saved here, so callers persist with SaveData.
	/// </summary>
	public void SetValue(ConfigEnum param, byte value)
	{
		if (((int)param < (int)ConfigEnum.EBGMusicVolume) || ((int)param > (int)ConfigEnum.ELimit))
			return;

		if ((value < 0) || (value > 100))
			return;

		var oldValue									= configBytes[(int)param];
		configBytes[(int)param]							= value;
		var newValue									= configBytes[(int)param];

		// Game volume goes to NGUITools.soundVolume at once, forced to 0 while the mute byte is 1.
		// Setting EMute alone does not touch soundVolume; the mute state takes effect at the next
		// EGameVolume write or LoadData.
		if (param == ConfigEnum.EGameVolume)
		{
			if (GetValue(ConfigEnum.EMute) == 1)
				NGUITools.soundVolume					= 0;
			else
				NGUITools.soundVolume					= GetPercent(param);
		}
		else if (param == ConfigEnum.EMute)
		{
		}
		else if ((param == ConfigEnum.EIsFixFireBtn) && (oldValue != newValue))
		{
			OnChanageFixFire(newValue);
		}
	}

	/// <summary>
	/// true stores 1 and false stores 0, both through the byte overload and its range check.
	/// </summary>
	public void SetValue(ConfigEnum param, bool value)
	{
		if (value)
			SetValue(param, 1);
		else
			SetValue(param, 0);
	}

	/// <summary>
	/// The cast keeps only the low 8 bits: 300 becomes 44 and is stored, while -1 becomes 255 and
	/// is rejected by the 0-100 check.
	/// </summary>
	public void SetValue(ConfigEnum param, int value)
	{
		SetValue(param, (byte)value);
	}

	/// <summary>
	/// Treats value as a fraction. For example, 0.5 gives RoundToInt(50) = 50 and 0.456 gives 46,
	/// while 1.2 gives 120, which the byte overload rejects.
	/// </summary>
	public void SetValue(ConfigEnum param, float value)
	{
		SetValue(param, (byte)Mathf.RoundToInt(100 * value));
	}

	/// <summary>
	/// Acts only on the ELanguage slot, and only when the language differs; it then reloads
	/// localization but does not save.
	/// </summary>
	public void SetValue(ConfigEnum param, ELanguages value)
	{
		if (param != ConfigEnum.ELanguage)
			return;

		if (value != (ELanguages)GetValue(ConfigEnum.ELanguage))
		{
			this.SetValue(param, (int)value);
			OnChangLanguageNotify();
		}
	}

	/// <summary>
	/// Writes every byte, including unchanged slots, under configFile.
	/// </summary>
	public void SaveData()
	{
		NGUITools.Save(ConfigData.configFile, configBytes);
	}

	/// <summary>
	/// Reads the bytes, and falls back to Reset when they are missing or invalid. Otherwise it
	/// applies language and graphics from the stored values. Last, it sets the sound volume.
	/// </summary>
	private void LoadData()
	{
		configBytes							= NGUITools.Load(configFile);
		if (configBytes == null)
		{
			// Reset also saves, so a first run writes defaults at once; the return skips the sound
			// volume step below.
			Reset();
			return;
		}
		else
		{
			if (!CheckData())
			{
				Reset();
			}
			else
			{
				OnChangLanguageNotify();
				OnChangeGraphicQuality();
			}
		}

		if (GetValue(ConfigEnum.EMute) == 1)
			NGUITools.soundVolume			= 0;
		else
			NGUITools.soundVolume			= GetPercent(ConfigEnum.EGameVolume);
	}

	/// <summary>
	/// Valid means at least 16 bytes, with every byte (including any past index 15) at most 100.
	/// For example, a saved volume of 101 fails the whole array, and LoadData then resets
	/// everything.
	/// </summary>
	private bool CheckData()
	{
		bool ret							= true;
		if (configBytes.Length < (int)ConfigEnum.ELimit)
			return false;

		foreach(var b in configBytes)
		{
			if ((b < 0) || (b > 100))
			{
				ret							= false;
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Only switching the fixed fire button on (1) stops the crosshair's auto attack; switching it
	/// off does nothing here.
	/// </summary>
	private void OnChanageFixFire(byte newValue)
	{
		if (newValue == 1)
		{
			CrosshairState.Instance.StopAutoAttack();
		}
	}

	/// <summary>
	/// Indexes the text container's own Languages list with the stored byte, not the languages
	/// field of this class. It does nothing if that container is not set.
	/// </summary>
	private void OnChangLanguageNotify()
	{
		int value							= Instance.GetValue(ConfigEnum.ELanguage);
		if ((value < 0) || (value > languages.Length))
			return;

		if (ResManage.TextManager.Instance.LocalTextContainer == null) return;
		Localization.Load(ResManage.TextManager.Instance.LocalTextContainer.Languages[value]);
	}

	/// <summary>
	/// Low quality (0) swaps every loaded material that uses DALVANOR/CharacterSpec to an unlit
	/// cutoff shader. Medium and High keep the spec shader, but LOD objects are active only on
	/// High.
	/// </summary>
	public void OnChangeGraphicQuality()
	{
		List<Material> mats						= new List<Material>();
		Material[] allMaterials					= Resources.FindObjectsOfTypeAll(typeof(Material)) as Material[];

		foreach (var material in allMaterials)
		{
			// Matched by shader name, or by having been switched to the low shader by an earlier
			// call.
			if (material.shader.name.Contains("DALVANOR/CharacterSpec") || lowMaterials.Contains(material))
				mats.Add(material);
		}

		// LOD objects are toggled whether or not any material matched, and null entries are
		// skipped.
		if (LODGameObjectController.GOManager != null)
		{
			for (int i = 0, imax = LODGameObjectController.GOManager.Count; i < imax; ++i)
			{
				if (LODGameObjectController.GOManager[i] == null)
					continue;

				LODGameObjectController.GOManager[i].SetActive(GetValue(ConfigEnum.EGraphicQuality) == (int)GraphicQuality.High);
			}
		}

		if (mats.Count > 0)
		{
			// Shaders are looked up on first need and cached in the fields for later calls.
			if (lowShader == null)
				lowShader						= Shader.Find("Unlit/UnlitAlphaCutoff");
			if (highShader == null)
				highShader						= Shader.Find("DALVANOR/CharacterSpec");

			foreach (var material in mats)
			{
				// Only Low (0) switches to the unlit shader. Medium (1) and High (2) both restore
				// the spec shader and drop the material from lowMaterials, so going from Low to
				// Medium returns every tracked material to the spec shader.
				if (GetValue(ConfigEnum.EGraphicQuality) == 0)
				{
					material.shader				= lowShader;
					lowMaterials.Add(material);
				}
				else
				{
					material.shader				= highShader;
					lowMaterials.Remove(material);
				}
			}
		}
	}

	/// <summary>
	/// Sets the sniping rifle auto fire byte to 1 and saves at once, unlike the plain SetValue
	/// calls.
	/// </summary>
	public void ForceSetSnipingRifleAutoFire()
	{
		SetValue(ConfigEnum.EAutoFireSnipingRifle, true);
		SaveData();

		//推送ui clientview更新
		GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnSystemSettingChanged>(new object[0]);
	}
}

/// <summary>
/// Holds GameObjects fetched through ResKit.ObjCache and hands out one at random.
/// </summary>
public class EffectBox : ObNPMemberBase
{
	/// <summary>
	/// Stays null until OnLoaded finds at least one GameObject; StartDownload treats a non-null
	/// list as already loaded.
	/// </summary>
	List<GameObject> _prefabs;
	List<string> _urls = new List<string>();

	public EffectBox()
	{
	}

	/// <summary>
	/// Empties the list but keeps it non-null, so StartDownload will still refuse to run
	/// afterwards.
	/// </summary>
	public void Clear()
	{
		if (_prefabs != null)
		{
			_prefabs.Clear();
		}
	}

	public bool Valid
	{
		get
		{
			return (_prefabs != null) && (_prefabs.Count > 0);
		}
	}

	public GameObject Prefab
	{
		get
		{
			if (_prefabs != null)
			{
				if (_prefabs.Count > 0)
				{
					// Picks by RandomUtil.RandomIndex over the list count, so each call may return
					// a different prefab.
					return _prefabs[RandomUtil.RandomIndex(_prefabs.Count)];
				}
			}

			return null;
		}
	}

    /// <summary>
    /// Runs only while _prefabs is null, so if an earlier download yielded no GameObjects it can
    /// run again. The urls are copied into _urls so OnLoaded can look them up once the download
    /// completes.
    /// </summary>
    public void StartDownload(string[] urls, ResKit.ObjCache.CacheType type)
    {
        if(_prefabs != null) return;

        _urls.Clear();
        _urls.AddRange(urls);
        ResKit.ObjCache.StartDownload(_urls.ToArray(), OnLoaded, null, type, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Common), true);
    }

	/// <summary>
	/// Callback for StartDownload: looks up each url in the cache and keeps only objects that are
	/// GameObjects, skipping the rest without error.
	/// </summary>
	void OnLoaded()
	{
		foreach (var url in _urls)
		{
			var obj							= ResKit.ObjCache.GetObj(url);
			var g							= obj as GameObject;
			if (g == null)
			{
				continue;
			}

			if (_prefabs == null)
				_prefabs					= new List<GameObject>();
			_prefabs.Add(g);
		}
	}
}
