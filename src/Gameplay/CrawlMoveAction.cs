/*
 * Crawling movement that reuses OffMeshMoveAction as is and adds only a constructor.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class CrawlMoveAction : OffMeshMoveAction
	{
		public CrawlMoveAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
