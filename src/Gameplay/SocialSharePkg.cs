namespace Gameplay
{
    /// <summary>
    /// What the share window sends: the path, under the local asset folder, of the picture it shares.
    /// </summary>
    public class SocialSharePkg
    {
        public string mSharePicPath;
    }
}
