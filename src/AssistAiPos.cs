/*
 * An empty component with no fields or methods, usable only as a tag on a scene object.
 */
using UnityEngine;


public class AssistAiPos : MonoBehaviour
{
}
