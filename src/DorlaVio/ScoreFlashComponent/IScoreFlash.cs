/*
 * Defines how callers push a ScoreMessage built from any object and choose where it appears and
 * how it looks. The method family sets the placement: PushLocal takes no position, PushScreen
 * takes a Vector2 screen position, and PushWorld takes either a Vector3 world position with a
 * Vector2 screen offset or a ScoreFlashFollow3D. Within each family, overloads add a Color or one
 * or two GUIStyle values, and some also add an int messageQueueID. Every push returns a
 * ScoreMessage, and Cleanup takes no arguments.
 */
using UnityEngine;
namespace DorlaVio.ScoreFlashComponent
{
	public interface IScoreFlash
	{
		void Cleanup();
		ScoreMessage PushLocal(object message);
		ScoreMessage PushLocal(object message, Color color);
		ScoreMessage PushLocal(object message, GUIStyle style);
		ScoreMessage PushLocal(object message, GUIStyle style, GUIStyle styleHighDensity);
		ScoreMessage PushLocal(object message, GUIStyle style, GUIStyle styleHighDensity, int messageQueueID);
		ScoreMessage PushLocal(object message, Color color, int messageQueueID);
		ScoreMessage PushScreen(Vector2 screenPosition, object message);
		ScoreMessage PushScreen(Vector2 screenPosition, object message, Color color);
		ScoreMessage PushScreen(Vector2 screenPosition, object message, GUIStyle style);
		ScoreMessage PushScreen(Vector2 screenPosition, object message, GUIStyle style, GUIStyle styleHighDensity);
		ScoreMessage PushScreen(Vector2 screenPosition, object message, GUIStyle style, GUIStyle styleHighDensity, int messageQueueID);
		ScoreMessage PushScreen(Vector2 screenPosition, object message, Color color, int messageQueueID);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message, Color color);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message, GUIStyle style);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message, GUIStyle style, GUIStyle styleHighDensity);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message, GUIStyle style, GUIStyle styleHighDensity, int messageQueueID);
		ScoreMessage PushWorld(Vector3 worldPosition, Vector2 screenOffset, object message, Color color, int messageQueueID);
		/// <summary>
		/// The ScoreFlashFollow3D overloads have no messageQueueID or Color-with-queue variant, so
		/// a message pushed this way cannot name a queue.
		/// </summary>
		ScoreMessage PushWorld(ScoreFlashFollow3D follow3D, object message);
		ScoreMessage PushWorld(ScoreFlashFollow3D follow3D, object message, Color color);
		ScoreMessage PushWorld(ScoreFlashFollow3D follow3D, object message, GUIStyle style);
		ScoreMessage PushWorld(ScoreFlashFollow3D follow3D, object message, GUIStyle style, GUIStyle styleHighDensity);
	}
}
