namespace CSVData
{
    /// <summary>
    /// One row of the airship template table (AirShipTemplateCsv).
    /// </summary>
    public class AirShipData
    {
        public EAirShipType Type;
        private string mAirShipName;

        /// <summary>
        /// Holds a localization key and returns the localized text.
        /// </summary>
        public string AirShipName
        {
            get { return Localization.Get(mAirShipName); }
            set { mAirShipName = value; }
        }
    }
}
