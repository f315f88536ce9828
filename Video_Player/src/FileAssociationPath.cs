/*
 * Keeps one path string shared across the program; getPath returns null until setPath runs.
 */
namespace Video_Player
{
    static class FileAssociationPath
    {
        private static string Path;

        public static void setPath(string path)
        {
            Path = path;
        }

        public static string getPath()
        {
            return Path;

        }


    }
}
