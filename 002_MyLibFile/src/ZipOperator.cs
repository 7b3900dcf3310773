/*
 * Wraps a zip file path in a FileOperator and unpacks the archive into a folder with
 * ZipFile.ExtractToDirectory.
 */
using System.IO.Compression;
using System.IO;

namespace MyLib.File
{
    /// <summary>
    /// Zip操作クラス
    /// </summary>
    public class ZipOperator
    {
        /// <summary>
        /// Zipファイル
        /// </summary>
        public FileOperator Zip { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="zipFile">Zipファイル</param>
        public ZipOperator(string zipFile)
        {
            this.Zip = new FileOperator(zipFile);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="zipFile">Zipファイル</param>
        public ZipOperator(FileOperator zipFile)
        {
            this.Zip = zipFile;
        }


        /// <summary>
        /// 指定のディレクトリに展開
        /// </summary>
        /// <param name="dest"></param>
        public bool Extract(DirectoryOperator dest)
        {
			// ExtractToDirectory creates the destination folder when needed and throws if a file
			// it would write already exists or the file is no zip; such a failure is logged and
			// reported as false.
			try
			{
				ZipFile.ExtractToDirectory(Zip.FilePath, dest.FilePath);
			}
			catch (System.Exception e)
			{
				MyLib.Util.LogUtil.Critical(e);
				return false;
			}
            return true;
        }
    }
}
