/*
 * Fills an equipment attribute panel from an EquipItem, with separate paths for armor and for
 * weapons. SetData hides WhenNullToHide on null input; otherwise it writes the name, level,
 * quality and star-add labels and then branches. For armor it shows the icon, max life and armor
 * effect text and hides the model point. For weapons it shows damage and the range, speed and
 * bullet sliders, and it asks the resource manager for a model only when the type id differs from
 * lastEquipTypeId. CallBack then replaces ModelPoint's children and places the model using the
 * WeaponAttr table row keyed by WeaponId.
 */
using UnityEngine;
using System;
using Gameplay;

public class EquipAttrWithModel : MonoBehaviour {

	/// <summary>
	/// 武器名字
	/// </summary>
	public UILabel WeaponName;

	/// <summary>
	/// 战力
	/// </summary>
	public UILabel PowerLabel;

	/// <summary>
	/// 攻击力
	/// </summary>
	public UILabel AbilityLabel;

	/// <summary>
	/// 技能条，铠甲用
	/// </summary>
	public UILabel ArmorSkill;

	/// <summary>
	/// 描述条，铠甲用
	/// </summary>
	public UILabel ArmorDesc;

	/// <summary>
	/// 伤害值，武器用
	/// </summary>
	public UILabel Damage;

	/// <summary>
	/// 品质
	/// </summary>
	public UILabel PinZhiLabel;

	/// <summary>
	/// 等级
	/// </summary>
	public UILabel Level;

	/// <summary>
	/// 射程滚动条
	/// </summary>
	public UISlider Range;

	/// <summary>
	/// 射速滚动条
	/// </summary>
	public UISlider Speed;

	/// <summary>
	/// 子弹量滚动条
	/// </summary>
	public UISlider Bullet;

	/// <summary>
	/// 图标，铠甲用
	/// </summary>
	public UISprite ArmorIcon;

	/// <summary>
	/// 模型点
	/// </summary>
	public GameObject ModelPoint;

	public GameObject AttackAttr;

	public GameObject LifeAttr;

	public UISprite StarSprite;

	public UISprite EquipColor;
	
	public UILabel StarAddLevel;

	public GameObject StarAdd;

	public GameObject WhenNullToHide;

	/// <summary>
	/// 上次武器类型id用户加载模型优化
	/// </summary>
	private uint lastEquipTypeId;

	/// <summary>
	/// Set by SetData from the item base table's IDD for the equip's type. CallBack reads it as the
	/// WeaponAttr row key, so it reflects the latest SetData call when the model arrives.
	/// </summary>
	public int WeaponId = 0;

	public void SetData(EquipItem equip){
		// On null only the optional WhenNullToHide root is hidden. Labels keep their previous
		// text, and lastEquipTypeId is left as it was.
		if (equip == null) {
			if(WhenNullToHide!=null){
				WhenNullToHide.SetActive(false);
			}
			return;
		}
		WeaponId = CSVData.ItemBaseCsv.Instance.GetItemData(equip.TypeId).IDD;
		if(WhenNullToHide!=null){
			WhenNullToHide.SetActive(true);
		}
		if(null!=WeaponName)
		WeaponName.text = equip.ItemBase.GetTypeName ();
		if(null!=Level){
			Level.text = equip.GetJunQiLevel().ToString();
		}

		if(null!=PinZhiLabel){
			PinZhiLabel.text =equip.ItemBase.GetPinZhiName();
		}

		if(null!=StarAddLevel){
			StarAddLevel.text = equip.StarAddLvl.ToString();
			// The wrapped star-add level is unwrapped before comparing. For example, with a limit
			// of 5, a level of 5 shows StarAdd and 6 hides it. StarAdd is only toggled when
			// StarAddLevel is assigned.
			if(SecureUInt.ToValue(equip.StarAddLvl)<=(uint)ConstantTable.GetInt(119424)){
				StarAdd.SetActive(true);
			}else{
				StarAdd.SetActive(false);
			}
		}

		//铠甲属性处理
		if (equip.ItemBase.IsArmor()){
			// The armor branch dereferences ArmorIcon, ModelPoint, AttackAttr, LifeAttr and
			// AbilityLabel directly, so a panel that shows armor needs all of them assigned.
			ArmorIcon.gameObject.SetActive(true);
			ModelPoint.SetActive(false);
			AttackAttr.SetActive(false);
			LifeAttr.SetActive(false);
			// The max-life text written here is kept; AbilityLabel is set from GetDamage further
			// down only for weapons.
			AbilityLabel.text=((uint)(equip.GetJunQiMaxLife())).ToString();
			CSVData.ArmorEffectData armoreffectdata = equip.GetArmorEffectData();
			// Armor without effect data leaves ArmorSkill and ArmorDesc with whatever text they
			// already had.
			if(armoreffectdata!=null){
				if(null!=ArmorSkill){
					ArmorSkill.text = armoreffectdata.SkillName;
				}
				if(null!=ArmorDesc){
					ArmorDesc.text = armoreffectdata.SkillDesc;
				}
			}
			//图片
			UISystem.UITools.FillSprite(ArmorIcon, equip.ItemBase.Icon);
		} else {
			if(AttackAttr!=null){
				AttackAttr.SetActive(true);
			}
			if(LifeAttr!=null){
				LifeAttr.SetActive(false);
			}
			if(null!=ModelPoint){
				ModelPoint.SetActive (true);
			}
			if (null!=ArmorIcon){
				ArmorIcon.gameObject.SetActive (false);
			}
			if(null!=Damage){
				// Floors the damage, so 123.7 shows as 123.
				Damage.text = Mathf.FloorToInt(equip.GetDamage()).ToString();
			}
			// Only Range gates this block, so Speed and Bullet are expected to be assigned
			// whenever Range is.
			if (null!=Range){
				CSVData.ItemEquipData csv = equip.GetItemEquipData();
				Range.value = csv.RangeUI;
				Speed.value = csv.SpeedUI;
				Bullet.value = csv.BulletUI;
			}
			//不同类型的武器
			if (LoadsModel() && (lastEquipTypeId == 0 || lastEquipTypeId != equip.TypeId)){
				GameContext.GetResourceManager().GetJunQiModel(equip,new ModelEvents.OnModelDownLoadFinish(CallBack));
			}
			//锁定上次武器id
			lastEquipTypeId = equip.TypeId;
		}
		//调整
		EquipColor.color = equip.GetColor();

		SetStarSprite(equip.GetStar());

		if(null!=PowerLabel){
			PowerLabel.text=equip.GetCombatPower().ToString();
		}

		if(null!=AbilityLabel && !equip.ItemBase.IsArmor()){
			AbilityLabel.text=((int)(equip.GetDamage())).ToString();
		}
	}
	
	/// <summary>Whether SetData loads a weapon's model into ModelPoint; a panel without one (EquipAttrNoModel) does not.</summary>
	protected virtual bool LoadsModel()
	{
		return true;
	}

	/// <summary>
	/// 加载设置武器模型
	/// </summary>
	/// <param name="model">Model.</param>
	void CallBack(GameObject model) {
		// A null model is ignored, and the previously placed model stays under ModelPoint.
		if (model != null) {
			CSVTable tb = CSVTableBundle.Load("WeaponAttr");

			//clear weapon model
			destroyChild(ModelPoint.transform);

			// Parenting comes before the local position, scale and rotation are set, so those
			// values are relative to ModelPoint.
			model.transform.parent = ModelPoint.transform;
			EngineUtil.ChangeLayer(model, ConstantTable.GetInt(119468)); 
			//调整位置
			Vector3 pos = new Vector3(CastUtil.ParseFloat(tb[WeaponId]["PosX"], ConstantTable.GetFloat(119472)), 
			                          CastUtil.ParseFloat(tb[WeaponId]["PosY"], ConstantTable.GetFloat(119476)), 
			                          CastUtil.ParseFloat(tb[WeaponId]["PosZ"], ConstantTable.GetFloat(119480)));
			model.transform.localPosition=pos;
			Vector3 scale = new Vector3(CastUtil.ParseFloat(tb[WeaponId]["ScaleX"], ConstantTable.GetFloat(119484)), 
			                            CastUtil.ParseFloat(tb[WeaponId]["ScaleY"], ConstantTable.GetFloat(119488)), 
			                            CastUtil.ParseFloat(tb[WeaponId]["ScaleZ"], ConstantTable.GetFloat(119492)));
			model.transform.localScale=scale;
			model.transform.localRotation=Quaternion.Euler(new Vector3(CastUtil.ParseFloat(tb[WeaponId]["RotationX"], ConstantTable.GetFloat(119496)), 
			                                                           CastUtil.ParseFloat(tb[WeaponId]["RotationY"], ConstantTable.GetFloat(119500)), 
			                                                           CastUtil.ParseFloat(tb[WeaponId]["RotationZ"], ConstantTable.GetFloat(119504))));

		}
	}

	private void destroyChild(Transform trans){
		// The child count is read once. Destroy takes effect at the end of the frame, so children
		// stay indexable during the loop. The new model is parented after this call and is not
		// removed.
		for(int i=0,imax=trans.childCount;i<imax;i++){
			GameObject.Destroy(trans.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 设置星级图片
	/// </summary>
	/// <param name="StarLevel"></param>
	private void SetStarSprite(uint StarLevel)
	{
		// Star level 3 gives "Stars03", and level 10 gives "Stars010".
		string SpriteName = string.Format("Stars0{0}", StarLevel);
		UISystem.UITools.FillSprite(StarSprite, SpriteName);
	}
}
