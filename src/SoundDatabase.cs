/*
 * Keeps a lazily filled, static cache of AudioClipBox objects, one dictionary per CSV sound table,
 * keyed by row id. Each Play method fetches or creates the box for its table, picks the clips
 * whose SoundType and TextureType match, and falls back to Common-texture clips when a specific
 * texture has none. It then plays one of the picks at random, scaled by the per-type volume and
 * the global volume settings. All Play methods share one scratch list, so each call fills, uses
 * and clears it before returning. ReleaseAudioBox empties every cache, so the next request rereads
 * its table and starts a new download.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundDatabase
{
	/// <summary>
	/// Shared scratch list of candidate clips. It is cleared before each fill and after each play,
	/// so one Play call must finish using it before another begins filling it.
	/// </summary>
	private static System.Collections.Generic.List<UnityEngine.AudioClip> mTempList = new System.Collections.Generic.List<UnityEngine.AudioClip>();
	/// <summary>
	/// Boxes cached by player_sound row id. The other dictionaries below do the same for
	/// weapon_sound, gunsight_sound, scope_sound, other_sound and ui_sound rows.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mPlayerSoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mWeaponSoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mMuzzleSoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mTelescopeSoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mNormalSoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();
	private static System.Collections.Generic.Dictionary<int, AudioClipBox> mUISoundDic = new System.Collections.Generic.Dictionary<int, AudioClipBox>();

	private static AudioClipBox GetPlayerSoundBox(int soundGroupId)
	{
		// A box is added only after its row is read, so a missing row is never cached and the
		// table is searched again on every later call.
		if (!SoundDatabase.mPlayerSoundDic.ContainsKey(soundGroupId))
		{
			CSVTable cSVTable = CSVTableBundle.Load("player_sound");
			string text = string.Empty;
			try
			{
				// Any exception from the row or column lookup, such as an absent id, turns into a
				// null return. The Play methods treat null as "nothing to play".
				text = cSVTable[soundGroupId]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			// The box is cached right after StartDownload. Until its DataList has entries,
			// ValidAudioBox rejects it and the Play methods stay silent, but no second download is
			// started.
			audioClipBox.StartDownload(text);
			SoundDatabase.mPlayerSoundDic.Add(soundGroupId, audioClipBox);
		}
		return SoundDatabase.mPlayerSoundDic[soundGroupId];
	}
	private static AudioClipBox GetWeaponSoundBox(int itemUniqueId)
	{
		if (!SoundDatabase.mWeaponSoundDic.ContainsKey(itemUniqueId))
		{
			CSVTable cSVTable = CSVTableBundle.Load("weapon_sound");
			string text = string.Empty;
			try
			{
				text = cSVTable[itemUniqueId]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			audioClipBox.StartDownload(text);
			SoundDatabase.mWeaponSoundDic.Add(itemUniqueId, audioClipBox);
		}
		return SoundDatabase.mWeaponSoundDic[itemUniqueId];
	}
	private static AudioClipBox GetMuzzleSoundBox(int itemUniqueId)
	{
		if (!SoundDatabase.mMuzzleSoundDic.ContainsKey(itemUniqueId))
		{
			CSVTable cSVTable = CSVTableBundle.Load("gunsight_sound");
			string text = string.Empty;
			try
			{
				text = cSVTable[itemUniqueId]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			audioClipBox.StartDownload(text);
			SoundDatabase.mMuzzleSoundDic.Add(itemUniqueId, audioClipBox);
		}
		return SoundDatabase.mMuzzleSoundDic[itemUniqueId];
	}
	private static AudioClipBox GetTelescopeSoundBox(int itemUniqueId)
	{
		if (!SoundDatabase.mTelescopeSoundDic.ContainsKey(itemUniqueId))
		{
			CSVTable cSVTable = CSVTableBundle.Load("scope_sound");
			string text = string.Empty;
			try
			{
				text = cSVTable[itemUniqueId]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			audioClipBox.StartDownload(text);
			SoundDatabase.mTelescopeSoundDic.Add(itemUniqueId, audioClipBox);
		}
		return SoundDatabase.mTelescopeSoundDic[itemUniqueId];
	}
	private static AudioClipBox GetNormalSoundBox(SoundType type)
	{
		// The enum value is both the dictionary key and the other_sound row id, so each SoundType
		// maps to its own row.
		int num = (int)type;
		if (!SoundDatabase.mNormalSoundDic.ContainsKey(num))
		{
			CSVTable cSVTable = CSVTableBundle.Load("other_sound");
			string text = string.Empty;
			try
			{
				text = cSVTable[(int)type]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			audioClipBox.StartDownload(text);
			SoundDatabase.mNormalSoundDic.Add(num, audioClipBox);
		}
		return SoundDatabase.mNormalSoundDic[num];
	}
	public static AudioClipBox GetUISoundBox(SoundType type)
	{
		// Enum values from StoreClick through ItemClick use ui_sound row 336. Values strictly
		// between UIClick and ClickNotes use row 337, and any other type gets null. These range
		// checks depend on the declaration order of SoundType.
		int num = 336;
		if (type < SoundType.StoreClick || type > SoundType.ItemClick)
		{
			if (type > SoundType.UIClick && type < SoundType.ClickNotes)
			{
				num = 337;
			}
			else
			{
				return null;
			}
		}
		if (!SoundDatabase.mUISoundDic.ContainsKey(num))
		{
			CSVTable cSVTable = CSVTableBundle.Load("ui_sound");
			string text = string.Empty;
			try
			{
				text = cSVTable[num]["sound_path"];
			}
			catch (Exception)
			{
				return null;
			}
			AudioClipBox audioClipBox = new AudioClipBox();
			audioClipBox.StartDownload(text);
			SoundDatabase.mUISoundDic.Add(num, audioClipBox);
		}
		return SoundDatabase.mUISoundDic[num];
	}
	private static bool IsVolumeOn
	{
		get
		{
			// Sound counts as on when the stored config value equals 0. Any other value turns it
			// off.
			return ConfigData.Instance.GetValue(ConfigData.ConfigEnum.ConfigIsVolumeOn) == 0;
		}
	}

	private static float VolumeRate
	{
		get
		{
			return ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.ConfigVolume);
		}
	}

	private static float GetVolume(SoundType type)
	{
		// With sound off the volume is 0, so callers can still play but nothing is heard.
		if (!SoundDatabase.IsVolumeOn)
		{
			return 0f;
		}
		SoundConfig.SoundConfigItem soundConfig = SoundConfig.Instance.GetSoundConfig(type);
		// Per-type volume times the global rate. For example, Volum 0.8 and a VolumeRate of 0.5
		// give 0.4.
		return soundConfig.Volum * SoundDatabase.VolumeRate;
	}
	public static void PlayPlayerSound(UnityEngine.AudioSource audio, int soundGroupId, SoundType type, TextureType texType)
	{
		SoundConfig.SoundConfigItem soundConfig = SoundConfig.Instance.GetSoundConfig(type);
		bool isLoop = soundConfig.IsLoop;
		bool isOneShot = soundConfig.IsOneShot;
		// A looping sound that is already looping and playing on this source is left alone, so
		// repeated calls do not restart it. This check runs before the box is fetched.
		if (isLoop && audio.loop && audio.isPlaying)
		{
			return;
		}
		AudioClipBox playerSoundBox = SoundDatabase.GetPlayerSoundBox(soundGroupId);
		if (!SoundDatabase.ValidAudioBox(playerSoundBox))
		{
			return;
		}
		// Random.value is in the range 0 to 1, so about half of the flesh-hit requests are
		// dropped.
		if (type == SoundType.SPlayerBulletHitFlesh && UnityEngine.Random.value > 0.5f)
		{
			return;
		}
		SoundDatabase.mTempList.Clear();
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = playerSoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				// TextureType.None matches clips of every texture. Any other value needs an exact
				// texture match.
				if (texType == TextureType.None)
				{
					if (current.type == type)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
				else
				{
					if (current.type == type && current.texType == texType)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
			}
		}
		// If a specific texture has no clip, clips tagged Common are used instead. None and Common
		// skip this step, since a second pass would find nothing new.
		if (SoundDatabase.mTempList.Count == 0 && texType != TextureType.None && texType != TextureType.Common)
		{
			using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator2 = playerSoundBox.DataList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					SoundDef current2 = enumerator2.Current;
					if (current2.type == type && current2.texType == TextureType.Common)
					{
						SoundDatabase.mTempList.Add(current2.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count > 0)
		{
			if (isOneShot)
			{
				// One-shots overlap whatever the source is already playing. The other branch
				// replaces the source's clip, loop flag and volume, and restarts it.
				audio.PlayOneShot(SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)], SoundDatabase.GetVolume(type));
			}
			else
			{
				audio.loop = isLoop;
				audio.clip = SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)];
				audio.volume = SoundDatabase.GetVolume(type);
				audio.Play();
			}
			// The list is cleared only when clips were found. When nothing matched it is already
			// empty.
			SoundDatabase.mTempList.Clear();
		}
	}
	/// <summary>
	/// Uses the same texture matching and Common fallback as the player sounds, but always plays as
	/// a one-shot and ignores the IsLoop and IsOneShot config.
	/// </summary>
	public static void PlayMuzzleSound(UnityEngine.AudioSource audio, int muzzleTypeId, SoundType type, TextureType texType)
	{
		AudioClipBox muzzleSoundBox = SoundDatabase.GetMuzzleSoundBox(muzzleTypeId);
		if (!SoundDatabase.ValidAudioBox(muzzleSoundBox))
		{
			return;
		}
		SoundDatabase.mTempList.Clear();
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = muzzleSoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				if (texType == TextureType.None)
				{
					if (current.type == type)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
				else
				{
					if (current.type == type && current.texType == texType)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count == 0 && texType != TextureType.None && texType != TextureType.Common)
		{
			using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator2 = muzzleSoundBox.DataList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					SoundDef current2 = enumerator2.Current;
					if (current2.type == type && current2.texType == TextureType.Common)
					{
						SoundDatabase.mTempList.Add(current2.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count > 0)
		{
			audio.PlayOneShot(SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)], SoundDatabase.GetVolume(type));
			SoundDatabase.mTempList.Clear();
		}
	}
	public static void PlayWeaponSound(UnityEngine.AudioSource audio, int weaponTypeId, SoundType type, TextureType texType)
	{
		SoundConfig.SoundConfigItem soundConfig = SoundConfig.Instance.GetSoundConfig(type);
		bool isOneShot = soundConfig.IsOneShot;
		bool isLoop = soundConfig.IsLoop;
		// Normal rifle shots from weapons whose item type lies between Weapon_Sniper and
		// Weapon_ShortGun are redirected to the SShootingRangeShoot sound in other_sound, and the
		// weapon table is skipped. The redirect runs before this method touches mTempList, so it
		// does not disturb the shared list.
		if (type == SoundType.SRifleShootNormal)
		{
			ItemType itemType = ItemTypeUtil.ParseItemType(weaponTypeId);
			if (itemType >= ItemType.Weapon_Sniper && itemType <= ItemType.Weapon_ShortGun)
			{
				SoundDatabase.PlayNormalSound(audio, SoundType.SShootingRangeShoot, texType);
				return;
			}
		}
		AudioClipBox weaponSoundBox = SoundDatabase.GetWeaponSoundBox(weaponTypeId);
		if (!SoundDatabase.ValidAudioBox(weaponSoundBox))
		{
			return;
		}
		SoundDatabase.mTempList.Clear();
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = weaponSoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				if (texType == TextureType.None)
				{
					if (current.type == type)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
				else
				{
					if (current.type == type && current.texType == texType)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count == 0 && texType != TextureType.None && texType != TextureType.Common)
		{
			using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator2 = weaponSoundBox.DataList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					SoundDef current2 = enumerator2.Current;
					if (current2.type == type && current2.texType == TextureType.Common)
					{
						SoundDatabase.mTempList.Add(current2.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count > 0)
		{
			if (isOneShot)
			{
				audio.PlayOneShot(SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)], SoundDatabase.GetVolume(type));
			}
			else
			{
				// The clip is chosen before the loop check. A looping source restarts only when
				// the random pick differs from the clip it is already playing, or when it is not
				// looping or not playing.
				AudioClip audioClip = SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)];
				if (!(isLoop && audio.loop && audio.isPlaying && audio.clip == audioClip))
				{
					audio.loop = isLoop;
					audio.clip = audioClip;
					audio.volume = SoundDatabase.GetVolume(type);
					audio.Play();
				}
			}
			SoundDatabase.mTempList.Clear();
		}
	}
	public static void PlayTelescopeSound(UnityEngine.AudioSource audio, int telescopeTypeId, SoundType type)
	{
		AudioClipBox telescopeSoundBox = SoundDatabase.GetTelescopeSoundBox(telescopeTypeId);
		if (!SoundDatabase.ValidAudioBox(telescopeSoundBox))
		{
			return;
		}
		// Every matching clip is played at once as a one-shot, with no random choice and no
		// texture filter. mTempList is not used here.
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = telescopeSoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				if (current.type == type)
				{
					audio.PlayOneShot(current.clip, SoundDatabase.GetVolume(type));
				}
			}
		}
	}
	/// <summary>
	/// The box is keyed by the SoundType itself, so the type passed in selects both the table row
	/// and the clips within it.
	/// </summary>
	public static void PlayNormalSound(UnityEngine.AudioSource audio, SoundType type, TextureType texType)
	{
		AudioClipBox normalSoundBox = SoundDatabase.GetNormalSoundBox(type);
		if (!SoundDatabase.ValidAudioBox(normalSoundBox))
		{
			return;
		}
		SoundDatabase.mTempList.Clear();
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = normalSoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				if (texType == TextureType.None)
				{
					if (current.type == type)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
				else
				{
					if (current.type == type && current.texType == texType)
					{
						SoundDatabase.mTempList.Add(current.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count == 0 && texType != TextureType.None && texType != TextureType.Common)
		{
			using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator2 = normalSoundBox.DataList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					SoundDef current2 = enumerator2.Current;
					if (current2.type == type && current2.texType == TextureType.Common)
					{
						SoundDatabase.mTempList.Add(current2.clip);
					}
				}
			}
		}
		if (SoundDatabase.mTempList.Count > 0)
		{
			audio.PlayOneShot(SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)], SoundDatabase.GetVolume(type));
			SoundDatabase.mTempList.Clear();
		}
	}
	public static void PlaySound(UnityEngine.AudioSource audio, UnityEngine.AudioClip clip = null, bool loop = false)
	{
		if (audio != null)
		{
			// Muting is used here instead of skipping, so the clip still advances while sound is
			// off and is heard as soon as mute is lifted.
			audio.mute = !SoundDatabase.IsVolumeOn;
			// Uses only the global volume. No per-type SoundConfig volume is applied.
			audio.volume = ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.ConfigVolume);
			audio.loop = loop;
			// Without a clip this only updates mute, volume and loop on the source, and nothing
			// starts playing.
			if (clip != null)
			{
				audio.clip = clip;
				audio.Play();
			}
		}
	}
	public static void PlayMusic(UnityEngine.AudioSource audio, UnityEngine.AudioClip clip = null, bool loop = false)
	{
		if (audio != null)
		{
			audio.mute = !SoundDatabase.IsVolumeOn;
			// The music setting is divided by 10. For example, a GetPercent result of 8 gives a
			// volume of 0.8.
			audio.volume = ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.ConfigMusicVolume) / 10f;
			audio.loop = loop;
			if (clip != null)
			{
				audio.clip = clip;
			}
			// Play runs even when clip is null, so whatever clip the source already holds is
			// replayed.
			audio.Play();
		}
	}
	public static void PlayDelayed(UnityEngine.AudioSource audio, float delay)
	{
		if (audio != null)
		{
			audio.mute = !SoundDatabase.IsVolumeOn;
			audio.volume = ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.ConfigVolume);
			// Starts the clip already on the source after the delay. Mute and volume follow the
			// same rules as PlaySound.
			audio.PlayDelayed(delay);
		}
	}
	public static void PlayOneShot(UnityEngine.AudioSource audio, UnityEngine.AudioClip clip)
	{
		// Unlike PlaySound, this skips playback entirely when sound is off, instead of muting the
		// source.
		if (audio != null && clip != null && SoundDatabase.IsVolumeOn)
		{
			audio.PlayOneShot(clip, ConfigData.Instance.GetPercent(ConfigData.ConfigEnum.ConfigVolume));
		}
	}
	public static void PlayUISound(UnityEngine.AudioSource audio, SoundType type)
	{
		// Only ui_sound rows 336 and 337 can be fetched. Types outside the ranges in GetUISoundBox
		// get null here and return silently.
		AudioClipBox uISoundBox = SoundDatabase.GetUISoundBox(type);
		if (!SoundDatabase.ValidAudioBox(uISoundBox))
		{
			return;
		}
		SoundDatabase.mTempList.Clear();
		using (System.Collections.Generic.List<SoundDef>.Enumerator enumerator = uISoundBox.DataList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SoundDef current = enumerator.Current;
				// UI clips are matched by SoundType only, with no texture filtering.
				if (current.type == type)
				{
					SoundDatabase.mTempList.Add(current.clip);
				}
			}
		}
		if (SoundDatabase.mTempList.Count > 0)
		{
			audio.PlayOneShot(SoundDatabase.mTempList[RandomUtil.RandomIndex(SoundDatabase.mTempList.Count)], SoundDatabase.GetVolume(type));
			SoundDatabase.mTempList.Clear();
		}
	}
	private static bool ValidAudioBox(AudioClipBox box)
	{
		// A box counts as usable only after it has at least one SoundDef, so a box whose download
		// has not filled DataList is treated the same as a missing one.
		return box != null && box.DataList != null && box.DataList.Count != 0;
	}
	public static bool NeedTextureType(SoundType type)
	{
		// Only SPlayerWalk and SPlayerEquip return false. Every other type returns true.
		return type != SoundType.SPlayerWalk && type != SoundType.SPlayerEquip;
	}
	public static void ReleaseAudioBox()
	{
				// Each box is cleared before its dictionary is emptied. After this, the next Get
				// call reloads the CSV row and starts a new download.
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mPlayerSoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mPlayerSoundDic.Clear();
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mWeaponSoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mWeaponSoundDic.Clear();
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mMuzzleSoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mMuzzleSoundDic.Clear();
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mTelescopeSoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mTelescopeSoundDic.Clear();
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mNormalSoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mNormalSoundDic.Clear();
				foreach (KeyValuePair<int, AudioClipBox> current in SoundDatabase.mUISoundDic)
				{
					current.Value.Clear();
				}
				SoundDatabase.mUISoundDic.Clear();
			}
}
