namespace DorlaVio.Common.UI
{
    /// <summary>
    /// Nine-point alignment of a text and its conversion to a UI library's own anchor value.
    /// </summary>
    public static class NGAlignment
    {
        /// <summary>
        /// Row by row from the top left, in the order of NGUI's UIWidget.Pivot.
        /// </summary>
        public enum BasicAlignment
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        public enum AlignmentType
        {
            NGUI
        }

        /// <summary>
        /// The anchor value of the given library for an alignment; for NGUI it is the
        /// UIWidget.Pivot value, which has the same order.
        /// </summary>
        public static int ConvertAlignment(BasicAlignment alignment, AlignmentType type)
        {
            return (int)alignment;
        }
    }
}
