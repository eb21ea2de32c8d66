/*
 * Keeps its object across scene loads and hands it to Cameras.Load on Awake.
 */
using System;
using UnityEngine;

namespace GameBase
{
	public class CameraRoot : MonoBehaviour, ObNPMemberBase
	{
		public void Awake()
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			Cameras.Load(base.gameObject);
		}
	}
}
