/*
 * Keeps an object facing a camera by moving it under a generated container at the same position
 * and rotating that container each frame.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	public Camera m_Camera;
	public bool amActive;
	public bool autoInit;

	private GameObject myContainer;

	void Awake () {
		if (autoInit) {
			m_Camera = Camera.main;
			amActive = true;
		}
		myContainer = new GameObject();
		myContainer.name = "Container "+gameObject.name;
		myContainer.transform.position = transform.position;
		transform.parent = myContainer.transform;
	}
	void Update () {
		if (amActive) {
			// The container's forward is set to the camera's backward direction, with the camera's
			// up. This aligns it with the view plane rather than aiming it at the camera's
			// position. m_Camera must be set whenever amActive is true.
			myContainer.transform.LookAt(myContainer.transform.position + m_Camera.transform.rotation * Vector3.back,
			m_Camera.transform.rotation * Vector3.up);
		}
	}
}
