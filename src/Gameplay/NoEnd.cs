using UnityEngine;
using System;

namespace Gameplay
{
    /// <summary>
    /// 无尽模式界面
    /// </summary>
    public sealed class NoEnd : BehaviourLocator<NoEnd, UISystem.NoEndBhvr>
    {
        /// <summary>
        /// Mode and rank tab shown when the window opens.
        /// </summary>
        public ENoEndType NoEndType = ENoEndType.NoEndType21;
        public UISystem.NoEndRankType RankType = UISystem.NoEndRankType.Fighter;
        private CSVData.OutlandData outlandData;
        /// <summary>
        /// Index of the selected entry, starting at 0.
        /// </summary>
        public int Index = 0;
        //等级文字部分的间隔
        private float levelTextSpacing = 0f;
        /// <summary>
        /// Measured widths used to place the level, name, rank and score columns of a row.
        /// </summary>
        private float levelTextWidth = 0f;
        private float nameTextWidth = 0f;
        private float scoreTextWidth = 0f;
        private Vector2 levelTextPos = new Vector2();
        private Vector2 namePos = new Vector2();
        private Vector2 rankPos = new Vector2();
        private Vector2 scorePos = new Vector2();
    }
}
