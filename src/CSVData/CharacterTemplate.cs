namespace CSVData
{
    /// <summary>
    /// The player character's template: table "character_template", one row whose columns are
    /// named after the fields (body shape, appearance, first-person arms, sound and effect groups).
    /// </summary>
    public class CharacterTemplate : CSVBase<CharacterTemplate>
    {
        public int BodyShapeId;
        public int AppId;
        public int AppFirstArmId;
        public int SoundGroupId;
        public int EffectGroupId;

        protected override void Load()
        {
            CSVTable table = CSVTableBundle.Load("character_template");
            foreach (CSVTable.RowData row in table.Records)
            {
                BodyShapeId = CastUtil.ParseInt(row["BodyShapeId"], 0);
                AppId = CastUtil.ParseInt(row["AppId"], 0);
                AppFirstArmId = CastUtil.ParseInt(row["AppFirstArmId"], 0);
                SoundGroupId = CastUtil.ParseInt(row["SoundGroupId"], 0);
                EffectGroupId = CastUtil.ParseInt(row["EffectGroupId"], 0);
                break;
            }
        }
    }
}
