using System.Windows.Forms;

namespace MyMarkdownViewer.Util
{
    /// <summary>
    /// パス定義クラス
    /// </summary>
    public static class PathInfo
    {
        /// <summary>
        /// Working data lives beside the executable, so the program folder must be writable.
        /// </summary>
        public static readonly string AppDataDir = System.IO.Path.Combine(Application.StartupPath, "AppData");
        public static readonly string CacheDir = Application.StartupPath + @"\AppCache";
        /// <summary>
        /// Archives are unpacked under this folder; files whose path starts with it are treated as
        /// already unpacked and kept out of the cache table. Path.Combine uses the system's own
        /// separator, the one that the paths listed from the folder carry.
        /// </summary>
        public static readonly string ExpandDir = System.IO.Path.Combine(AppDataDir, "MMV");

        public static readonly string CssFileList = AppDataDir + @"\CssFileList.data";
        public static readonly string SettingFile = AppDataDir + @"\CacheFileList.data";
        public static readonly string RecentlyOpenFile = AppDataDir + @"\RecentlyOpen.data";
        public static readonly string DatabaseFile = AppDataDir + @"\MMV.db";
        /// <summary>
        /// Shared header merged in front of every page; deleting it makes the next display rebuild
        /// it from the current stylesheet group.
        /// </summary>
        public static readonly string HeadFile = Application.StartupPath + @"\head\head.head";
    }
}
