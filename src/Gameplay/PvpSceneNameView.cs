/*
 * Shows the PvP map name fading in. OpenWindow looks up the room's outland, then its map, and
 * shows the localized ShowName of that map at zero alpha. Tick raises the alpha by AlphaStep each
 * frame while the window is active.
 */
namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    
    public sealed class PvpSceneNameView : BehaviourLocator<PvpSceneNameView, PVPSceneNameBhvr>
    {
        /// <summary>
        /// Alpha added per tick: starting from 0, the name is fully opaque after 50 ticks.
        /// </summary>
        private const float AlphaStep = 0.02f;
        private float currentAlpha;

        /// <summary>Shows the name of the match's map (the room's outland), from transparent.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // The outland's MapId leads to the map row, whose ShowName is localized.
            CSVData.PVPOutlandCSV.PVPOutlandItem outland = CSVData.CSVBase<CSVData.PVPOutlandCSV>.Instance.GetItem((int)GameContext.GetInstance().GetPvp().OutlandId);
            currentAlpha = 0f;
            GetBhvr().SceneName.alpha = currentAlpha;
            UITools.FillLabel(GetBhvr().SceneName, Localization.Get(CSVData.CSVBase<CSVData.MapCSV>.Instance.GetItem(outland.MapId).ShowName));
        }

        /// <summary>Fades the name in by AlphaStep a frame.</summary>
        public override void Tick()
        {
            base.Tick();
            if (isActive && currentAlpha < 1f)
            {
                // Mathf.Min keeps the alpha at 1, and the check above stops any further updates
                // once it is reached.
                currentAlpha = Mathf.Min(1f, currentAlpha + AlphaStep);
                GetBhvr().SceneName.alpha = currentAlpha;
            }
        }
    }
}
