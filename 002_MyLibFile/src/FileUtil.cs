/*
 * Common base for FileOperator and DirectoryOperator. It stores the path and last write time, and
 * the static Create picks the right subclass by checking the disk. Name, Extension and the two
 * type flags are virtual, with private setters that this class never calls. Their base values
 * therefore stay null or false unless a subclass overrides them; DirectoryOperator, for example,
 * does not override Extension, so it returns null.
 */
using System;
using System.IO;

using MyLib.File;
using MyLib.Util;
using MyLib.UserException;

using System.IO.Compression;

namespace MyLib.File
{
    // --------------------------------------------------
    // ファイルとフォルダの基底クラス
    // --------------------------------------------------
    /// <summary>
    /// ファイルとフォルダの基底クラス
    /// </summary>
    public abstract class FileUtil
    {
        /// <summary>
        /// 対象パス
        /// </summary>
        protected string mPath;


        /// <summary>
        /// 存在チェック
        /// </summary>
        /// <returns></returns>
        public abstract bool Exists();


        // --------------------------------------------------
        // プロパティ
        // --------------------------------------------------
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime LastWriteTime { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public virtual string Name { get; private set; }

        /// <summary>
        /// 拡張子
        /// </summary>
        public virtual string Extension { get; private set; }

        /// <summary>
        /// ディレクトリ判定
        /// </summary>
        public virtual bool IsDirectory { get; private set; }

        /// <summary>
        /// ファイル判定
        /// </summary>
        public virtual bool IsFile{ get; private set; }

        /// <summary>
        /// .付き隠しファイル判定
        /// </summary>
        public bool IsHiddenName { get { return Name.StartsWith(".");}}

        /// <summary>
        /// 現在の更新日時情報
        /// </summary>
        public string LastWriteTimeString
        { 
            // The 24-hour, zero-padded format always gives 14 digits, so comparing these strings
            // as text orders them by time.
            get { return LastWriteTime.ToString( "yyyyMMddHHmmss" ); }

            private set { }
        }


        /// <summary>
        /// 指定されたパスに該当したOperatorを生成
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns><code>FileUtil</code></returns>
        public static FileUtil Create(string path)
        {
            FileUtil obj = null;
            // A path is tried as a file before it is tried as a folder.
            if (System.IO.File.Exists(path)) {
                obj = new FileOperator(path);
            }
            else if (Directory.Exists(path)) {
                obj = new DirectoryOperator(path);
            }
            else {
                // Neither a file nor a folder exists at the path, so this throws the library's own
                // MyLib.UserException.FileNotFoundException, not the System.IO exception of that
                // name.
                throw new MyLib.UserException.FileNotFoundException();
            }

            return obj;
        }

        /// <summary>
        /// 文字列変換
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.FilePath;
        }


        // --------------------------------------------------
        // コンストラクタ
        // --------------------------------------------------
        protected FileUtil()
        {
        }
    }
}
