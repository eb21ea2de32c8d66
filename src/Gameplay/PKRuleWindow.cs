using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UISystem;

	namespace Gameplay
	{
		public sealed class PKRuleWindow : BhvrViewBase<PKRuleWindow, PKRuleBhvr>
        {
		    private IEnumerator ClickFirstRuleRoutine()
		    {
		        // The click on the first toggle waits until this frame ends.
		        yield return new WaitForEndOfFrame();
		        // DontRequireReceiver means no OnClick receiver is required.
		        UITools.SendMessage(GetBhvr().Toggle[0].gameObject, "OnClick", SendMessageOptions.DontRequireReceiver);
		    }

			public override void AddBehaviour(UIBehavior bhvr)
			{
			    base.AddBehaviour(bhvr);
			    GetBhvr().RegisterMessage(PKRuleBhvr.GroupKey.OnClose, CloseWindow);
			    GetBhvr().RegisterMessageOneMessage(PKRuleBhvr.GroupKey.OnToggle, ShowRule);
			}

			/// <summary>Opens the rules on the first.</summary>
			public void Show()
			{
			    OpenWindow();
			    ShowRule(0);
			}

			/// <summary>Shows the rule of the toggle at index (the rule table's rows in order).</summary>
			private void ShowRule(int index)
			{
			    UITools.FillLabel(GetBhvr().RuleText, new List<CSVData.PKRuleData>(CSVData.PKRuleCsv.Instance.Dic.Values)[index].Instruction);
			}
		}
	}
