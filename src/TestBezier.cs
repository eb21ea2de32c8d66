/*
 * Pressing T runs the BossWarBezierItem on go. While acting is set, each frame moves this
 * transform along bezier at the fraction curDuration / duration.
 */
using UnityEngine;

public class TestBezier : MonoBehaviour
{
	private Bezier bezier;
	public GameObject go;
	public Vector3 from;
	public Vector3 to;
	public Vector3 middle;
	public float duration = 3;
	private float curDuration;
	private bool acting;

	void Start()
	{
	}

	// Update is called once per frame
	void Update ()
    {
	    if(Input.GetKeyDown("t"))
        {
            go.GetComponent<BossWarBezierItem>().Run();
        }

        if(acting)
        {
            // The check comes before the increment. With duration 3, the frame where curDuration
            // is already 3.0 still adds deltaTime and samples t just above 1.
            if(curDuration >= duration)
            {
                acting = false;
            }
            curDuration += Time.deltaTime;
            transform.localPosition = bezier.GetPointAtTime(curDuration / duration);
        }
	}

}
