using System.IO;

namespace GameUpdate {
    // Reads and writes local files by their full path.
    public class GameFileUtil {
        public static bool IsFileExist(string fullPath) {
            return UpdateFileUtil.IsFileExist(fullPath);
        }

        // Null when the file is missing.
        public static byte[] LoadLocalFile(string fullPath) {
            // A missing file gives null instead of an exception. Other read errors from
            // ReadAllBytes still throw.
            if (!IsFileExist(fullPath)) {
                return null;
            }
            return File.ReadAllBytes(fullPath);
        }

        public static void CreateDirByFilePath(string fullPath) {
            string dirPath = Path.GetDirectoryName(fullPath);
            // A bare file name has no directory part, so nothing is created. CreateDirectory does
            // nothing when the directory already exists.
            if (!string.IsNullOrEmpty(dirPath)) {
                Directory.CreateDirectory(dirPath);
            }
        }

        public static void SaveLocalFile(byte[] data, string fullPath) {
            // Null data writes nothing and leaves any existing file untouched.
            if (data == null) {
                return;
            }
            CreateDirByFilePath(fullPath);
            // An existing file at this path is overwritten.
            File.WriteAllBytes(fullPath, data);
        }
    }
}
