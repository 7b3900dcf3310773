/*
 * Represents one folder on disk and, when asked, the tree beneath it. The constructor stores the
 * path and the folder's last write time. ParseChildren then rebuilds Children from scratch. Every
 * subfolder is listed as a DirectoryOperator, but only files whose extension is in the filter are
 * listed, as FileOperator objects. With recursive set, each subfolder's own Children list is
 * filled the same way, so the result is a tree of FileUtil nodes; without it, the listed
 * subfolders keep Children as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace MyLib.File
{    
    /// <summary>
    /// ディレクトリ操作クラス
    /// </summary>
    public class DirectoryOperator : FileUtil
    {
        /// <summary>
        /// 子要素を取得
        /// </summary>
        public List<FileUtil> Children { get; set; }

        /// <summary>
        /// ファイル判定
        /// </summary>
        public override bool IsFile { get { return false; } }

        /// <summary>
        /// ディレクトリ判定
        /// </summary>
        public override bool IsDirectory { get { return true; } }

        /// <summary>
        /// 名前
        /// </summary>
        public override string Name
        {
            get
            {
                var info = new System.IO.DirectoryInfo(FilePath);
                return info.Name;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="path">対象のパス</param>
        public DirectoryOperator(string path)
        {
            this.FilePath = path;
            // Directory.GetLastWriteTime does not throw for a missing folder, so the object can be
            // built for a path that Create will make later.
            this.LastWriteTime = Directory.GetLastWriteTime(path);
        }

        /// <summary>
        /// ファイル有無の確認
        /// </summary>
        /// <returns>判定結果</returns>
        public override bool Exists()
        {
            return Directory.Exists(FilePath);
        }

        /// <summary>
        /// 子要素をパース
        /// </summary>
        public void ParseChildren(bool recursive, List<string> filter)
        {
            // A fresh list is assigned before scanning, so a second call replaces the earlier
            // result rather than adding to it.
            Children = new List<FileUtil>();
            ParseChildren(FilePath, recursive, Children, filter);
        }

        /// <summary>
        /// 作成
        /// </summary>
        public void Create()
        {
            if (Directory.Exists(this.FilePath) == false) {
                Directory.CreateDirectory(this.FilePath);
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        public void Delete()
        {
            if (Directory.Exists(this.FilePath)) {
                // The second argument removes all files and subfolders too; a folder that is
                // already gone is skipped without error.
                Directory.Delete(this.FilePath, true);
            }
        }


        /// <summary>
        /// サブフォルダとファイルをパース
        /// </summary>
        /// <param name="root">対象のフォルダパス</param>
        /// <param name="recursive">再帰フラグ</param>
        /// <param name="files">ディレクトリ、ファイルの格納先</param>
        /// <param name="filter">フィルタリスト</param>
        private void ParseChildren(string root, bool recursive, List<FileUtil> files, List<string> filter)
        {
            var info = new DirectoryInfo(root);

            // 子となるディレクトリを取得
            var dirs = info.EnumerateDirectories();
            DirectoryOperator dir;

            // フォルダ
            foreach (var d in dirs)
            {
                dir = new DirectoryOperator(d.FullName);

                // Folders are never filtered and are added before any file at this level; their
                // own contents go into their Children, not into this list.
                files.Add(dir);
                if (recursive == true) {

                    dir.Children = new List<FileUtil>();
                    ParseChildren(dir.FilePath, recursive, dir.Children, filter);
                }
            }

            // ファイル
            var fileInfo = info.EnumerateFiles("*");
            FileOperator fileObj;
            foreach (var f in fileInfo) {
                fileObj = new FileOperator(f.FullName);
                // Matching uses FileOperator.Extension, which is lowercased and has no dot, so
                // filter entries must look like "txt", not ".TXT". A null filter adds no files at
                // all, leaving only folders.
                if (filter != null && filter.Contains(fileObj.Extension)) {
                    files.Add(fileObj);
                }
            }
        }
    }
}
