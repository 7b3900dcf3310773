/*
 * Starts other programs for the library: RunDosCommand runs one command through the Windows
 * command interpreter and waits for it, and RunApplication opens a file or URL with the system's
 * default application. On Unix-like systems the default application is reached through xdg-open.
 */
using System;
using System.Diagnostics;

namespace MyLib.Util
{
    /// <summary>
    /// ユーティリティ
    /// </summary>
    public static class MyLibUtil
    {
        /// <summary>
        /// コマンドを実行して終了を待つ
        /// </summary>
        /// <param name="command">コマンド</param>
        public static void RunDosCommand(string command)
        {
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + command);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;

            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// 既定のアプリケーションで開く
        /// </summary>
        /// <param name="file">ファイルまたはURL</param>
        /// <param name="wait">終了を待つ</param>
        /// <returns>true=起動した false=起動できなかった</returns>
        public static bool RunApplication(string file, bool wait)
        {
            bool ret = false;

            try
            {
                ProcessStartInfo info;

                // Windows以外は xdg-open に任せる
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    info = new ProcessStartInfo("xdg-open", "\"" + file + "\"");
                    info.UseShellExecute = false;
                }
                else
                {
                    info = new ProcessStartInfo(file);
                    info.UseShellExecute = true;
                }

                using (Process process = Process.Start(info))
                {
                    if (wait && process != null)
                    {
                        process.WaitForExit();
                    }
                }
                ret = true;
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }

            return ret;
        }
    }
}
