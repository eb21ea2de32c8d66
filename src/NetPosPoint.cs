/*
 * A data-only marker that holds an id and one of two camps for a scene position.
 */
using UnityEngine;

using CSVData;


[AddComponentMenu("PVP/NetPosPoint")]
public class NetPosPoint : MonoBehaviour
{
  public enum PosPointCamp
  {
    Camp00 = 0,
    Camp01 = 1,
  }

  public int Id;
  public PosPointCamp Camp;
}
