namespace GameUpdate {
    public class GameResConst {
        // File name under which a downloaded install package is kept.
        public const string APKName = "client.apk";
    }
}
