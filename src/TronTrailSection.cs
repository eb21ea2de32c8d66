/*
 * One trail point with its position, up direction and time stamp; upDir is set only by direct
 * assignment.
 */
using UnityEngine;

internal sealed class TronTrailSection
{
    public TronTrailSection()
    {

    }
    public TronTrailSection(Vector3 p, float t)
    {
        point = p;
        time = t;
    }
    public Vector3 point;
    public Vector3 upDir;
    public float time;
};
