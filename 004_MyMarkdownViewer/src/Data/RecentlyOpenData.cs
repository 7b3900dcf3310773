/*
 * Keeps a most-recent-first list of opened file paths in one shared object, loaded from
 * PathInfo.RecentlyOpenFile on the first GetInstance call and written back by Save. AddFile moves
 * or inserts a path at the front and trims the list to the MaxRecentFilesCount setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MyLib.Data;
using MyMarkdownViewer.Util;

namespace MyMarkdownViewer.Data
{
    /// <summary>
    /// 最近開いたファイルを管理する
    /// </summary>
    public class RecentlyOpenData : AppData
    {
        #region システム
        
        /// <summary>
        /// シングルトン
        /// </summary>
        private static RecentlyOpenData _recentlyOpenFiles = null;

        #endregion

        #region パブリック

        /// <summary>
        /// ファイルリスト
        /// </summary>
        private List<string> _files = new List<string>();
        /// <summary>
        /// Returns the live list, so changes made through it are saved too.
        /// </summary>
        public List<string> Files { get { return _files; } }



        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private RecentlyOpenData()
        {
        }

        /// <summary>
        /// インスタンスオブジェクト
        /// </summary>
        /// <returns></returns>
        public static RecentlyOpenData GetInstance()
        {
            if (_recentlyOpenFiles == null)
            {
                _recentlyOpenFiles = (RecentlyOpenData)LoadFromXml(PathInfo.RecentlyOpenFile, typeof(RecentlyOpenData));
                // When loading gives null, an empty list is used instead.
                if (_recentlyOpenFiles == null)
                {
                    _recentlyOpenFiles = new RecentlyOpenData();
                }
            }

            return _recentlyOpenFiles;
        }

        /// <summary>
        /// ファイルを追加する
        /// </summary>
        /// <param name="file"></param> 
        public void AddFile(string file)
        {
            // Example: with a limit of 3 and the list [a, b, c], AddFile(b) gives [b, a, c]; then
            // AddFile(d) gives [d, b, a, c], trimmed to [d, b, a]. Matching uses exact string
            // equality, so paths that differ only in case are separate entries.
            if (_files.Contains(file))
            {
                _files.Remove(file);
            }

            _files.Insert(0, file);

            int maxCount = AppSettingsData.GetInstance().MaxRecentFilesCount;
            if (maxCount < _files.Count)
            {
                _files.RemoveRange(maxCount, _files.Count - maxCount);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            SaveToXml(PathInfo.RecentlyOpenFile, this);
        }
    }
}
