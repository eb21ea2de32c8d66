/*
 * Melee pawn using the Claw move mode that anchors its name label to its own transform, cuts its
 * eye height to three quarters of the base value and turns on damage flashing.
 */
using Gameplay;
using UnityEngine;  
  
namespace GameAI {  
public class AIrobot : AImeleer  
{  
	protected override ItemKind GetMoveMode()  
	{  
		return ItemKind.Claw;  
	}  
  
	protected override void InitializeAnimation(Animation anim)  
	{  
		this.namePosition = base.Transform;  
		base.InitializeAnimation(anim);  
		this.EyeHeight *= 0.75f;  
		this.ShowDamageFlash = true;  
	}  
}  
}  
