/*
 * A worm spawn target that its base constructor types as a common monster.
 */
using UnityEngine;

[AddComponentMenu("SceneObject/Attackalbe/WormSpawn")]
public class WormSpawn : AttackalbeObjWithModel {
	public WormSpawn() : base(AttackalbeObjType.MONSTER_COMMON) {}
}
