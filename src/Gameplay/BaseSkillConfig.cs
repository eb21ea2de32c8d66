/*
 * Holds settings for an ActionBase skill state: a controller reference, an animation name, a
 * duration, and a count and interval read from ConstantTable.
 */
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	public sealed class BaseSkillConfig : ActionBase
	{
		const float DefaultInterval = 0.5f;

		protected BaseController baseController;

		string animationName;
		float duration;

		int count = ConstantTable.ayn(48250);
		float interval = ConstantTable.nif(48254);

		public BaseSkillConfig(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}
	}
}
