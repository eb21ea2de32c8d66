/*
 * Shows the character's attribute sheet and routes its buttons. Opening reads name, level, power,
 * defence and military rank from the CharacterDataHub, plus the component levels of the armour
 * worn in the shape slot. Four different level-up and component buttons all open EquipCompUpPanel
 * on that same armour. The wear button fills the cap and shape slots only when they are empty.
 */
using UnityEngine;
using UISystem;

namespace Gameplay
{
    public sealed class CharacterAttributesPanel : BehaviourLocator<CharacterAttributesPanel, UISystem.CharacterAttributesBhvr>
    {
        private EquipItem curEquip;
        private EquipItem lastEquip;

        public float DamageValue;
        public float FireRateValue;
        public float AccurateValue;
        public float CriticalValue;
        public float AmmoValue;
        public float ClipValue;
        public float ReloadValue;
        private float speed;

        /// <summary>
        /// Answers the wear, show/hide and level-up buttons; the level-ups and a component's click
        /// open the component upgrade on the worn armour.
        /// </summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            CharacterAttributesBhvr attributes = GetBhvr();
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OnClickWear, OnClickWear);
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OnShow, OpenWindow);
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OnHide, CloseWindow);
            // These four messages share one handler, so each opens the same upgrade panel; the
            // view does not tell them apart here.
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OneKeyLevelUp, OpenComponentUp);
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OneKeyLvUp, OpenComponentUp);
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OnClickLvUp, OpenComponentUp);
            attributes.RegisterMessage(CharacterAttributesBhvr.GroupKey.OnComponentClick, OpenComponentUp);
        }

        /// <summary>Wears an owned helmet and armour in their slots where none is worn.</summary>
        private void OnClickWear()
        {
            CharacterDataHub hub = GameContext.GetInstance();
            // Each slot is filled only when nothing is worn there, so a worn helmet or armour is
            // never swapped out.
            if (hub.GetOnEquipItemByPos(EEquipPos.EEquipPos_Cap) == null)
            {
                hub.ClicWear(EEquipPos.EEquipPos_Cap);
            }
            if (hub.GetOnEquipItemByPos(EEquipPos.EEquipPos_Shape) == null)
            {
                hub.ClicWear(EEquipPos.EEquipPos_Shape);
            }
        }

        private void OpenComponentUp()
        {
            // The armour in the shape slot may be null when none is worn; EquipCompUpPanel.Show
            // then uses the main weapon instead.
            BehaviourLocator<EquipCompUpPanel, EquipCompUpBhvr>.GetInstance().Show(GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEquipPos_Shape));
        }

        /// <summary>Shows the character's name, level, power, defence, rank and the worn armour's component levels.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            CharacterAttributesBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            if (bhvr == null || hub == null)
            {
                return;
            }
            // The armour shown before is kept in lastEquip before the current one is read again.
            lastEquip = curEquip;
            curEquip = hub.GetOnEquipItemByPos(EEquipPos.EEquipPos_Shape);
            UITools.FillLabel(bhvr.playerName, hub.CharacterName ?? string.Empty);
            UITools.FillLabel(bhvr.CharacterLevel, hub.GetLevel());
            // The power label is attack plus defence; for example, 120 attack and 80 defence show
            // 200.
            UITools.FillLabel(bhvr.characterPower, hub.GetAttack() + hub.GetDefense());
            UITools.FillLabel(bhvr.CharacterDef, hub.GetDefense());
            UITools.FillLabel(bhvr.MilitaryRank, MilitaryRankCsv.Instance.GetRankNameByExp(hub.MilitaryExp));
            for (int i = 0; i < bhvr.ArmorComponents.Length; i++)
            {
                // Component numbers start at 1, so row i shows component i + 1 (row 0 is component
                // 1). With no armour worn, every row shows 0.
                uint level = curEquip != null ? curEquip.GetComponentLevel((uint)i + 1) : 0;
                UITools.FillLabel(bhvr.ArmorComponents[i].Level, level);
            }
        }
    }
}
