/*
 * An AIPosPoint that also holds a list of NPC ids set on the component.
 */
using UnityEngine;
using GameBase;


public class BuffAIPosPoint : AIPosPoint
{
  public int[] SpawnNpcIds;
}
