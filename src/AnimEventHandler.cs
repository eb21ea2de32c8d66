/*
 * Routes animation-event calls on a character or weapon object to sound and effect playback. Clips
 * and prefabs are looked up in SoundDatabase and EffectDatabase by ids set from outside: weapon,
 * muzzle, player sound group and player effect group. Sounds play through one AudioSource per
 * sound group, made on demand by GetAudio. Effects play on EffectPoint children that
 * GetEffectPoint finds and caches by type and muzzle flag. Setting weapon info or the player
 * effect group clears that cache, and animation-end events pass on to an optional AnimBehaviour.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimEventHandler : MonoBehaviour, ObNPMemberBase {
    /// <summary>
    /// Several names share the same values, so a check against Character also matches Player,
    /// PLAYER and AI, and a check against Weapon also matches WeaponView and WEAPON_ATTACHMENT_3RD.
    /// </summary>
    public enum HandlerOwnerType {
        Null = 0,
        Character = 1,
        Weapon = 2,
        Player = Character,
        PLAYER = Character,
        AI = Character,
        WeaponView = Weapon,
        WEAPON_ATTACHMENT_3RD = Weapon,
    }
    Dictionary<SoundGroup, AudioSource> _audioMap = new Dictionary<SoundGroup, AudioSource>();
    /// <summary>
    /// Cache of effect points, keyed by GetEffectPoint's muzzle-flag-and-type key; a null entry
    /// records a lookup that found no point array.
    /// </summary>
    Dictionary<long, List<EffectPoint>> _effectMap = new Dictionary<long, List<EffectPoint>>();
    /// <summary>
    /// Last sampled ground surface type and when it was sampled; NodeTypeCount stands for no known
    /// surface.
    /// </summary>
    TextureType _lastType = TextureType.NodeTypeCount;
    float _lastTypeTime = 0f;
    HandlerOwnerType _ownerType = HandlerOwnerType.Null;
    public HandlerOwnerType OwnerType {
        set {
            _ownerType = value;
        }
    }
    bool _firstView = false;
    public bool FirstView {
        set {
            _firstView = value;
        }
    }
    bool _forcePlayEffect = false;
    public bool ForcePlayEffect {
        get {
            return _forcePlayEffect;
        }
        set {
            _forcePlayEffect = value;
        }
    }
    public void Start() {
        // Clears force-play on start, so Default weapon effects don't destroy the previous effect
        // until ForcePlayEffect is set.
        ForcePlayEffect = 0 != 0;
    }
    public AudioSource GetAudio(SoundType type) {
        SoundGroup group = SoundConfig.Instance.GetSoundConfig(type).Group;
        if (!_audioMap.ContainsKey(group)) {
            // Each group gets its own AudioSource on this object. The first AudioSource is reused
            // only while no group holds it. InitAudioSource runs once for each newly seen group.
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            if (audio == null || _audioMap.ContainsValue(audio)) {
                audio = gameObject.AddComponent<AudioSource>();
            }
            _audioMap.Add(group, audio);
            SoundConfig.Instance.InitAudioSource(group, _audioMap[group]);
        }
        return _audioMap[group];
    }
    private TextureType GetLastType() {
        // Queries the surface type from a point 10 units above this object, straight down over a
        // distance of 300. A Null result is mapped to NodeTypeCount, the value the sound lookups
        // get when no surface applies.
        TextureType type = EngineUtil.GetTextureType(gameObject.transform.position + Vector3.up * 10f, Vector3.down, 300f, 3401);
        if (type == TextureType.Null)
            return TextureType.NodeTypeCount;
        return type;
    }
    /*---------------------
	 * Player Sound
	 ---------------------*/
    int _playerSoundGroupId = -1;
    public int PlayerSoundGroupId {
        get {
            return _playerSoundGroupId;
        }
        set {
            _playerSoundGroupId = value;
        }
    }
    public void PlayPlayerSound(SoundType type) {
        if (SoundDatabase.NeedTextureType(type)) {
            // Samples the surface again at most once every 0.25 s of game time, so footsteps 0.1 s
            // apart share one sample.
            if (Time.time - _lastTypeTime > 0.25f) {
                _lastType = GetLastType();
                _lastTypeTime = Time.time;
            }
            SoundDatabase.PlayPlayerSound(GetAudio(type), _playerSoundGroupId, type, _lastType);
        } else {
            SoundDatabase.PlayPlayerSound(GetAudio(type), _playerSoundGroupId, type, TextureType.NodeTypeCount);
        }
    }
    /*---------------------
	 * Weapon Sound
	 ---------------------*/
    int _weaponUniqueID = 0;
    int _muzzleUniqueID = 0;
    /// <summary>
    /// Changing the weapon or muzzle clears the effect point cache, because GetEffectPoint's
    /// filtering depends on both ids.
    /// </summary>
    public void SetWeaponInfo(int weaponUniqueId, int muzzleUniqueId) {
        _weaponUniqueID = weaponUniqueId;
        _muzzleUniqueID = muzzleUniqueId;
        _effectMap.Clear();
    }
    public int WeaponUniqueId {
        get {
            return _weaponUniqueID;
        }
    }
    public int MuzzleUniqueId {
        get {
            return _muzzleUniqueID;
        }
    }
    public void PlayWeaponSound(SoundType type) {
        // A Character owner covers all its aliases; a Weapon owner stays silent while shown in
        // first view.
        if (_ownerType == HandlerOwnerType.Character || (_ownerType == HandlerOwnerType.Weapon && !_firstView)) {
            // With a muzzle fitted, the three muzzle sound types use the muzzle's sound set; every
            // other type, and every type when there is no muzzle, uses the weapon's.
            if (_muzzleUniqueID > 0) {
                if (type == SoundType.AudioTypeWeaponMuzzle || type == SoundType.AudioTypeWeaponMuzzleLoop || type == SoundType.AudioTypeWeaponMuzzleLoopEnd) {
                    SoundDatabase.PlayMuzzleSound(GetAudio(type), _muzzleUniqueID, type, TextureType.NodeTypeCount);
                    return;
                }
            }
            SoundDatabase.PlayWeaponSound(GetAudio(type), _weaponUniqueID, type, TextureType.NodeTypeCount);
        }
    }
    public void PlayTelescopeSound(int telescopeId, SoundType type) {
        SoundDatabase.PlayTelescopeSound(GetAudio(type), telescopeId, type);
    }
    /*---------------------
	 * Weapon Effect
	 ---------------------*/
    List<EffectPoint> GetEffectPoint(EffectType type) {
        int isMuzzle = 0;
        if (_muzzleUniqueID > 0) {
            if (type == EffectType.EffectTypeDefault || type == EffectType.EffectTypeMuzzle) {
                isMuzzle = 1;
            }
        }
        // Builds the cache key from the muzzle flag and the type: a type whose value is 3 gives
        // 100003 with a muzzle and 3 without. The muzzle condition is the same as in
        // PlayWeaponEffect_Program, so both agree on which points a muzzle effect uses.
        long key = isMuzzle * 100000 + (int)type;
        if (_effectMap.ContainsKey(key)) {
            return _effectMap[key];
        } else {
            EffectPoint[] points = gameObject.GetComponentsInChildren<EffectPoint>();
            if (points != null) {
                List<EffectPoint> temp = new List<EffectPoint>();
                foreach (EffectPoint point in points) {
                    // Points tagged with a WeaponItemType belong to that weapon alone and are
                    // skipped for other weapon ids; untagged points are kept for any weapon.
                    GameBase.WeaponItemType temp2 = point.gameObject.GetComponent<GameBase.WeaponItemType>();
                    if (temp2 != null) {
                        if (temp2.ItemTypeId != _weaponUniqueID) {
                            continue;
                        }
                    }
                    if (point.type == type && isMuzzle == ((point.isMuzzle) ? 1 : 0)) {
                        temp.Add(point);
                    }
                }
                _effectMap.Add(key, temp);
                return temp;
            }
            // Caching null makes later calls for this key return null without searching again
            // until the cache is cleared.
            _effectMap.Add(key, null);
        }
        return null;
    }
    public void PlayWeaponEffect_Program(EffectType type, bool isForcePlay = false) {
        EffectBox box = null;
        bool isMuzzleEffect = false;
        if (_muzzleUniqueID > 0) {
            if (type == EffectType.EffectTypeDefault || type == EffectType.EffectTypeMuzzle) {
                box = EffectDatabase.GetMuzzleEffect(_muzzleUniqueID, type, TextureType.NodeTypeCount);
                isMuzzleEffect = true;
            }
        }
        // Without a muzzle effect, a weapon id of 0 means no weapon is set, so nothing plays.
        if (!isMuzzleEffect) {
            if (_weaponUniqueID == 0) {
                return;
            }
            box = EffectDatabase.GetWeaponEffect(_weaponUniqueID, type, TextureType.NodeTypeCount);
        }
        if (EffectDatabase.ValidBox(box)) {
            List<EffectPoint> points = GetEffectPoint(type);
            if (points != null) {
                foreach (EffectPoint point in points) {
                    if (point != null) {
                        // Force play removes the point's current effect before starting the new
                        // prefab.
                        if (isForcePlay) {
                            point.DestroyEffect();
                        }
                        point.Play(box.Prefab);
                    }
                }
            }
        }
    }
    public void PlayWeaponEffect(EffectType type) {
        bool finalFlag = false;
        // Only Default effects use ForcePlayEffect; other types are never force-played through
        // this method.
        if (type == EffectType.EffectTypeDefault) {
            finalFlag = ForcePlayEffect;
        }
        PlayWeaponEffect_Program(type, finalFlag);
    }
    /*---------------------
	 * Player Effect
	 ---------------------*/
    int _playerEffectGroupId = -1;
    public int PlayerEffectGroupId {
        get {
            return _playerEffectGroupId;
        }
        set {
            _playerEffectGroupId = value;
            // Clears the effect point cache, so the next play or stop searches the children again.
            _effectMap.Clear();
        }
    }
    public void PlayPlayerEffect(EffectType type) {
        EffectBox box = null;
        box = EffectDatabase.GetPlayerEffect(_playerEffectGroupId, type, TextureType.NodeTypeCount);
        if (EffectDatabase.ValidBox(box)) {
            List<EffectPoint> points = GetEffectPoint(type);
            if (points != null) {
                foreach (EffectPoint point in points) {
                    if (point != null) {
                        point.Play(box.Prefab);
                    }
                }
            }
        }
    }
    public void StopPlayerEffect(EffectType type) {
        // Uses the same cached lookup as playing, so it stops the points the current muzzle state
        // selects for this type.
        List<EffectPoint> points = GetEffectPoint(type);
        if (points != null) {
            foreach (EffectPoint point in points) {
                if (point != null) {
                    point.Stop();
                }
            }
        }
    }
    public void StopWeaponEffect(EffectType type) {
        List<EffectPoint> points = GetEffectPoint(type);
        if (points != null) {
            foreach (EffectPoint point in points) {
                if (point != null) {
                    point.Stop();
                }
            }
        }
    }
    /*---------------------
	 * Animation
	 ---------------------*/
    AnimBehaviour _animObject = null;
    public AnimBehaviour AnimObject {
        set {
            _animObject = value;
        }
    }
    /*---------------------
	 * Anim End
	 ---------------------*/
    public void OnAnimEnd(string anim) {
        // Does nothing when no AnimBehaviour has been assigned.
        if (_animObject != null) {
            _animObject.OnAnimEnd(anim);
        }
    }
}
