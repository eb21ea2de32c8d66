using System.Collections.Generic;
using DorlaVio.ScoreFlashComponent;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Damage numbers: Push shows a text at a world point through the level's score renderer (the
    /// ScoreFlashRendererBase found by Init); the text rises and fades over LifeTime seconds, then
    /// its object is destroyed. Critical and head hits are red, the others white.
    /// </summary>
    public class ScoreFlashTool : MonoBehaviour
    {
        public enum ScoreMsgType
        {
            HitBox,
            Head,
            Critical,
            MonRecvDamage,
            MonRecvCrit,
            ShootEnemyCrit,
            ShootEnemyNor
        }

        private const float LifeTime = 1f;
        /// <summary>Screen pixels per second a message rises.</summary>
        private const float RiseSpeed = 50f;

        private static ScoreFlashTool sInstance;

        private ScoreFlashRendererBase mTemplate;
        private List<ScoreMessage> mMessages = new List<ScoreMessage>();
        private List<ScoreFlashRendererBase> mRenderers = new List<ScoreFlashRendererBase>();

        /// <summary>
        /// Called when a level's player controller starts: makes the tool's object in this level
        /// and takes the level's score renderer as the template.
        /// </summary>
        public static void Init()
        {
            if (sInstance == null)
            {
                sInstance = new GameObject(typeof(ScoreFlashTool).Name).AddComponent<ScoreFlashTool>();
            }
            sInstance.mTemplate = Object.FindObjectOfType<ScoreFlashRendererBase>();
        }

        public static void Push(string text, Vector3 worldPosition, ScoreMsgType type)
        {
            if (sInstance == null || sInstance.mTemplate == null)
            {
                return;
            }
            Vector3 screen = Camera.main.WorldToScreenPoint(worldPosition);
            ScoreMessage msg = new ScoreMessage();
            msg.Text = text;
            msg.Position = new Vector2(screen.x, Screen.height - screen.y);
            msg.MaxWidth = Screen.width;
            if (type == ScoreMsgType.Head || type == ScoreMsgType.Critical || type == ScoreMsgType.MonRecvCrit || type == ScoreMsgType.ShootEnemyCrit)
            {
                msg.CurrentTextColor = Color.red;
            }
            ScoreFlashRendererBase renderer = sInstance.mTemplate.CreateInstance(sInstance.mTemplate.transform.parent);
            renderer.Initialize(msg);
            renderer.UpdateMessage(msg);
            sInstance.mMessages.Add(msg);
            sInstance.mRenderers.Add(renderer);
        }

        public void Update()
        {
            for (int i = mMessages.Count - 1; i >= 0; i--)
            {
                ScoreMessage msg = mMessages[i];
                msg.Age += Time.deltaTime;
                if (msg.Age >= LifeTime)
                {
                    Object.Destroy(mRenderers[i].gameObject);
                    mMessages.RemoveAt(i);
                    mRenderers.RemoveAt(i);
                    continue;
                }
                msg.Position.y -= RiseSpeed * Time.deltaTime;
                msg.CurrentTextColor.a = 1f - msg.Age / LifeTime;
                mRenderers[i].UpdateMessage(msg);
            }
        }
    }
}
