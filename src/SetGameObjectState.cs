/*
 * Hides this object after rewinding its TweenPosition to the start and disabling it, or shows it
 * again; hiding needs a TweenPosition here.
 */
using UnityEngine;

public class SetGameObjectState : MonoBehaviour
{
    public void SetGameObjectFalse()
    {
        gameObject.transform.GetComponent<TweenPosition>().ResetToBeginning();
        gameObject.SetActive(false);
        gameObject.transform.GetComponent<TweenPosition>().enabled = false;
    }
    public void SetGameObjectTrue()
    {
        gameObject.SetActive(true);
    }
}
