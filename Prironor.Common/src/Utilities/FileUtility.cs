using System.IO;

namespace Prironor.Common.Utilities
{
    public static partial class FileUtility
    {
        /// <summary>
        /// The files of a folder that match the pattern; none when the folder does not exist.
        /// </summary>
        public static FileInfo[] GetFiles(string dir, string searchPattern, SearchOption option)
        {
            var info = new DirectoryInfo(dir);
            if (!info.Exists)
            {
                return new FileInfo[0];
            }
            return info.GetFiles(searchPattern, option);
        }
    }
}
