/*
 * Wraps one file-system entry from a FileUtil as a tree node: either constructor stores the
 * FileUtil and then runs Initialize, which sets the node text to the entry name and picks icon
 * indices by whether the entry is a file. The same stored object backs IsFile and the two getters,
 * which hand it back typed as a file or directory operator for the tree view to use.
 */
using System.Windows.Forms;
using MyLib.File;

namespace MyMarkdownViewer.Component
{
    public class MDTreeNode : TreeNode
    {
        /// <summary>
        /// The values 0 to 3 are positions in the owning tree view's ImageList, so that list must
        /// hold the file, selected file, directory and selected directory images in this order.
        /// </summary>
        public enum IconIndex : int
        {
            File,
            FileSelected,
            Dir,
            DirSelected,
        }
        //===============================================================
        #region コンテキスト
        
        /// <summary>
        /// ファイルの取り扱い
        /// </summary>
        private FileUtil _fileUtil = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ファイルパスから作成する
        /// </summary>
        /// <param name="file"></param>
        public MDTreeNode(string file)
        {
            _fileUtil = FileUtil.Create(file);
            Initialize();
        }
        /// <summary>
        /// ファイル情報から作成する
        /// </summary>
        /// <param name="file"></param>
        public MDTreeNode(FileUtil file)
        {
            _fileUtil = file;
            Initialize();
        }
        #endregion
        //===============================================================
        #region プロパティ

        /// <summary>
        /// ファイルならtrue
        /// </summary>
        public bool IsFile { get { return _fileUtil.IsFile; } }

        /// <summary>
        /// ファイルの操作をするオブジェクトを取得する
        /// </summary>
        /// <returns></returns>
        public FileOperator GetFileOperator()
        {
            // The as cast yields null when the entry is not a FileOperator, so check IsFile or
            // test for null before using the result.
            return _fileUtil as FileOperator;
        }

        /// <summary>
        /// ディレクトリの操作をするオブジェクトを取得する
        /// </summary>
        /// <returns></returns>
        public DirectoryOperator GetDirectoryOperator()
        {
            return _fileUtil as DirectoryOperator;
        }
        #endregion
        //===============================================================
        #region システム

        /// <summary>
        /// ツリーデータを画像を操作する
        /// </summary>
        private void Initialize()
        {
            Text = _fileUtil.Name;

            if (_fileUtil.IsFile)
            {
                // ファイルは画像を固定する
                ImageIndex = (int)IconIndex.File;
                SelectedImageIndex = (int)IconIndex.FileSelected;
            }
            else
            {
                ImageIndex = (int)IconIndex.Dir;
                SelectedImageIndex = (int)IconIndex.DirSelected;
            }
        }
        #endregion
    }
}
