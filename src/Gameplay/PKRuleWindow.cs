using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UISystem;

	namespace Gameplay
	{
		public sealed class PKRuleWindow : BhvrViewBase<PKRuleWindow, PKRuleBhvr>
        {
		    private IEnumerator RankToggleSequence()
		    {
		        // The click on the first toggle waits until this frame ends.
		        yield return new WaitForEndOfFrame();
		        // DontRequireReceiver means no OnClick receiver is required.
		        UITools.SendMessage(jgz().Toggle[0].gameObject, "OnClick", SendMessageOptions.DontRequireReceiver);
		    }

			/// <summary>The window's Bhvr (the static jgz of the base gives the window).</summary>
			public new PKRuleBhvr jgz()
			{
			    return GetBhvr();
			}
		}
	}
