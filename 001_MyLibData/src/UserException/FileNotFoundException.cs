/*
 * Thrown by FileUtil.Create when neither a file nor a folder exists at the given path.
 */
using System;

namespace MyLib.UserException
{
    /// <summary>
    /// ファイルが見つからない
    /// </summary>
    public class FileNotFoundException : Exception
    {
    }
}
