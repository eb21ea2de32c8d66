namespace GameUpdate
{
    /// <summary>
    /// Where the update keeps its files in local storage.
    /// </summary>
    public static class UpdateSetting
    {
        public const string VersionFile = UpdateConstant.VersionHashChecksumFileName;
    }
}
