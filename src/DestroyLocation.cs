/*
 * Marks a placement point that holds an optional registered Entity2 agent and a cached Transform.
 */
using UnityEngine;
using Gameplay;

//任务目标的摆放位置
[AddComponentMenu("AI/Destroy Location")]
public class DestroyLocation : MonoBehaviour , ObNPMemberBase
{
    private Entity2 _RegisteredAgent;
    public Entity2 RegisteredAgent { get { return _RegisteredAgent; } set { _RegisteredAgent = value; } }

    private Transform _Transform;
    public Transform Transform { get { return _Transform; } private set { _Transform = value; } }

    public void Awake()
    {
        // Transform stays null until Awake runs.
        Transform = transform;        
    }
}
