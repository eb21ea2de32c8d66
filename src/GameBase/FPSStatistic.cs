/*
 * Counts Update calls over a timed interval and shows the last count in an on-screen GUI area.
 * Update adds to a shared counter, and a coroutine started in Start periodically copies that
 * counter into the display string, then resets it. A GUI button flips a flag and applies it to
 * cameras.
 */
namespace GameBase
{
    using System.Collections;
    using Gameplay;
    using UnityEngine;

    public class FPSStatistic : MonoBehaviour, ObNPMemberBase
    {
        private int displayFPS = 0;
        private string displayStr = string.Empty;
        /// <summary>
        /// The initial value is true only when the table constant is nonzero.
        /// </summary>
        private bool showUI = ConstantTable.ayn(72791) != 0;

        public void Start()
        {
            base.StartCoroutine(this.RefreshRoutine());
        }

        public void OnGUI()
        {
            GUILayout.BeginArea(new Rect(ConstantTable.nif(72747), ConstantTable.nif(72751), ConstantTable.nif(72755), ConstantTable.nif(72759)));
            GUILayout.BeginHorizontal(new GUILayoutOption[ConstantTable.ayn(72763)]);
            GUILayout.Label(StringTable.ays(46569), new GUILayoutOption[ConstantTable.ayn(72767)]);
            string displayStr = GUILayout.TextField(this.displayStr, new GUILayoutOption[ConstantTable.ayn(72771)]);
            GUILayout.EndHorizontal();
            if (GUILayout.Button(StringTable.ays(46576), new GUILayoutOption[ConstantTable.ayn(72775)]))
            {
                // The new flag is true when the old flag's 0/1 value equals the table constant.
                this.showUI = (this.showUI ? 1 : 0) == ConstantTable.ayn(72779);
                for (int i = ConstantTable.ayn(72783); i < UICamera.list.size; i += ConstantTable.ayn(72787))
                {
                    UICamera camera = UICamera.list[i];
                    Camera component = camera.gameObject.GetComponent<Camera>();
                    // Entries without a Camera component are skipped.
                    if (component != null)
                    {
                        component.enabled = this.showUI;
                    }
                }
            }
            GUILayout.EndArea();
        }

        private IEnumerator RefreshRoutine()
        {
            while (true)
            {
                yield return new WaitForSeconds(ConstantTable.nif(236479));
                // The copy is taken before the reset so the text shows the interval that just
                // ended.
                this.displayStr = this.displayFPS.ToString();
                this.displayFPS = ConstantTable.ayn(236487);
            }
        }

        public void Update()
        {
            this.displayFPS += ConstantTable.ayn(72743);
        }
    }
}
