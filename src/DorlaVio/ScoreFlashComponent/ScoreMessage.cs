using DorlaVio.Common.UI;
using UnityEngine;

namespace DorlaVio.ScoreFlashComponent
{
    /// <summary>
    /// One flashing text and its current look: Position is in screen pixels from the top left
    /// (y grows downward), Rotation in degrees.
    /// </summary>
    public class ScoreMessage
    {
        public string Text;
        public Vector2 Position;
        public float MaxWidth;
        public NGAlignment.BasicAlignment InnerAnchor = NGAlignment.BasicAlignment.MiddleCenter;
        public bool IsVisible = true;
        public Color CurrentTextColor = Color.white;
        public float Scale = 1f;
        public float Rotation;
        /// <summary>Seconds since the message was pushed.</summary>
        public float Age;
    }
}
