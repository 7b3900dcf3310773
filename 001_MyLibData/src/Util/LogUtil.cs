/*
 * Writes the library's trace and error messages to the console: Enter and Exit name the calling
 * method, Debug formats a message, and Critical writes an exception with its stack trace.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyLib.Util
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public static class LogUtil
    {
        /// <summary>
        /// メソッド開始
        /// </summary>
        /// <param name="method">呼び出し元メソッド名</param>
        public static void Enter([CallerMemberName] string method = "")
        {
            Write("ENTER", method);
        }

        /// <summary>
        /// メソッド終了
        /// </summary>
        /// <param name="method">呼び出し元メソッド名</param>
        public static void Exit([CallerMemberName] string method = "")
        {
            Write("EXIT", method);
        }

        /// <summary>
        /// デバッグ出力
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">引数</param>
        public static void Debug(string format, params object[] args)
        {
            Write("DEBUG", string.Format(format, args));
        }

        /// <summary>
        /// 例外出力
        /// </summary>
        /// <param name="ex">例外</param>
        public static void Critical(Exception ex)
        {
            Write("CRITICAL", ex.ToString());
        }

        /// <summary>
        /// 出力
        /// </summary>
        /// <param name="level">レベル</param>
        /// <param name="message">メッセージ</param>
        private static void Write(string level, string message)
        {
            Console.WriteLine("{0} [{1}] {2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), level, message);
        }
    }
}
