using UnityEngine;

namespace DorlaVio.ScoreFlashComponent
{
    /// <summary>
    /// Put on a 3D object that score messages follow on screen.
    /// </summary>
    public class ScoreFlashFollow3D : MonoBehaviour
    {
    }
}
