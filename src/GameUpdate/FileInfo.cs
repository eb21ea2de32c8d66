/*
 * Holds one entry of the update file list: relative path, hash, byte size and update type.
 */
namespace GameUpdate {
    public class FileInfo {
        public string RelPath;      // 相对路径，相对于GetPersistentDataPath("/")
        public string Hash;         // 文件Hash值，编译成为游戏之后没有修改的话，这个值不变
        public int Size;            // 文件字节数
        public UpdateType Type;
    }
}
