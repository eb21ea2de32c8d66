/*
 * Opening the special armour panel starts AutoShow. After 0.3 seconds AutoShow restarts the tweens
 * of the helmet-and-cuirass button and then simulates a click on that button so its tab gets
 * selected.
 */
namespace Gameplay
{
    using System.Collections;
    using UnityEngine;

    public sealed partial class SpecialArmorPanel : BehaviourLocator<SpecialArmorPanel, SpecialArmorBhvr>
    {
        private EEquipOrder currentHelmetSelectOrder;
        private EEquipOrder currentCuriasSelectOrder;
        private EEquipPos curOrder;
        private EquipItem curInfo;

        public SpecialArmorPanel()
        {
        }

        /// <summary>Opens the panel; the helmet-and-cuirass tab is shown after a short delay.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            CoroutineUtil.StartCoroutine(AutoShow());
        }

        private IEnumerator AutoShow()
        {
            yield return new WaitForSeconds(0.3f);//此处控制多长时间后显示
            HelmetAndCuirassTweenScript();
            UISystem.UITools.SendMessage(GetBhvr().HelmetAndCuirass.gameObject, Message.BTN_CLICK, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Plays the tweens of the helmet and cuirass button from their start.</summary>
        private void HelmetAndCuirassTweenScript()
        {
            foreach (UITweener tween in GetBhvr().HelmetAndCuirass.gameObject.GetComponentsInChildren<UITweener>(true))
            {
                // Calling ResetToBeginning before enabling makes each tween replay from its start
                // on every opening. Inactive children are included because of the true flag.
                tween.ResetToBeginning();
                tween.enabled = true;
            }
        }
    }
}
