/*
 * Turns off the birth animation coroutine, and limits three hand-step clips to the chest bone
 * named in this pawn's AnimTable row and the bones below it, so they blend with other animation.
 */
using UnityEngine;  
  
namespace GameAI {  
public class AImeleerAdvance : AImeleer  
{  
	protected override void StartBornAnimCoroutine(Animation anim)  
	{  
	}  
  
	protected override void InitializeAnimation(Animation anim)  
	{  
		base.InitializeAnimation(anim);  
		Transform transform = null;  
		CSVTable csvtable = CSVTableBundle.Load("AnimTable");  
		string text = csvtable[this.AnimTableID]["Chest"];  
		// Keeps the first child whose name matches; the next iteration after a match breaks out.
		foreach (Transform transform2 in base.ChildTransforms)  
		{  
			if (transform == null && transform2.name == text)  
			{  
				transform = transform2;  
			}  
			else if (transform != null)  
			{  
				break;  
			}  
		}  
		if (transform != null)  
		{  
			string[] array = new string[]  
			{  
				"HandStepA",  
				"HandStepB",  
				"HandStepC"  
			};  
			foreach (string text2 in array)  
			{  
				if (anim.GetClip(text2))  
				{  
					// Passing true makes the mix cover the chest bone and all its descendants.
					anim[text2].AddMixingTransform(transform, true);  
				}  
				else  
				{  
					UnityEngine.Debug.LogError("no clip name " + text2);  
				}  
			}  
		}  
	}  
}  
}  
