/*
 * Passes this object's trigger enter and exit events on to registered callbacks, either at once or
 * from a coroutine that waits for the end of the frame. Each callback's path is chosen when it is
 * registered, and the required Collider supplies the trigger events.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (Collider))]
public class ZoneTriger : MonoBehaviour,ObNPMemberBase {
	public delegate void TrigerNotify(Collider param);
	private TrigerNotify onTrigerEnter;
	private TrigerNotify onTrigerExit;
	private TrigerNotify delayTrigerEnter;
	private TrigerNotify delayTrigerExit;
	public ZoneTriger() {
	}

	/// <summary>
	/// Null callbacks are ignored, and each bool picks the immediate or the deferred list for its
	/// callback.
	/// </summary>
	public void Register(TrigerNotify enterNotify,bool enterDelayCallback, TrigerNotify exitNotify = null,bool exitDelayCallback = false) {
		if(enterNotify != null) {
			if(enterDelayCallback) {
				delayTrigerEnter += enterNotify;
			}
			else {
				onTrigerEnter += enterNotify;
			}
		}

		if(exitNotify != null) {
			if(exitDelayCallback) {
				delayTrigerExit += exitNotify;
			}
			else {
				onTrigerExit += exitNotify;
			}
		}
	}

	/// <summary>
	/// Removes the callbacks from both the immediate and deferred lists, so callers need not recall
	/// which mode they used.
	/// </summary>
	public void Unregister(TrigerNotify enterNotify,TrigerNotify exitNotify = null) {
		if(enterNotify != null) {
			onTrigerEnter -= enterNotify;
		}

		if(delayTrigerEnter != null) {
			delayTrigerEnter -= enterNotify;
		}

		if(exitNotify != null) {
			onTrigerExit -= exitNotify;
		}

		if(delayTrigerExit != null) {
			delayTrigerExit -= exitNotify;
		}
		
	}

	public void OnTriggerEnter(Collider param) {
		if(onTrigerEnter != null) {
			onTrigerEnter(param);
		}

		if(delayTrigerEnter != null) {
			// The coroutine reads the deferred list again on resuming, so a callback removed
			// before then is not called.
			StartCoroutine(delayCallTrigerEnter(param));
		}
	}

	public void OnTriggerExit(Collider param) {
		if(onTrigerExit != null) {
			onTrigerExit(param);
		}

		if(delayTrigerExit != null) {
			StartCoroutine(delayCallTrigerExit(param));
		}
	}

	private IEnumerator delayCallTrigerEnter(Collider param) {
		// Waiting here runs deferred callbacks after this frame's updates and rendering have
		// finished.
		yield return new WaitForEndOfFrame();
		if(delayTrigerEnter != null) {
			delayTrigerEnter(param);
		}
	}	

	private IEnumerator delayCallTrigerExit(Collider param) {
		yield return new WaitForEndOfFrame();
		if(delayTrigerExit != null) {
			delayTrigerExit(param);
		}
	}	
}
