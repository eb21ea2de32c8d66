/*
 * Switches on a random selection of the objects in ObjList. RandomUtil.RandomByCount picks count
 * of them, a count of zero means the whole list, and null picks are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("SceneObject/AttackalbeObjActivator")]
public class AttackalbeObjActivator : MonoBehaviour
{

    public List<AttackalbeObjWithModel> ObjList;

    public void ActiveByCount(int count)
    {
        // A null or empty list switches nothing on.
        if ((null == ObjList) || (ObjList.Count == 0))
        {
            return;
        }
        if (count == 0)
        {
            count = ObjList.Count;
        }
        List<AttackalbeObjWithModel> chosenlist;

        chosenlist = RandomUtil.RandomByCount(ObjList, count);

        foreach (AttackalbeObjWithModel obj in chosenlist)
        {
            if (obj != null)
            {
                obj.gameObject.SetActive(true);
            }
        }

    }

}
