/*
 * Helpers shared by the tests: a fresh temporary folder, and access to the forms' private
 * members, since the tests drive the same handlers that the program's controls call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MyMarkdownViewer.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class TestUtil
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static TestUtil()
        {
            // the program makes AppData on start; the tests that skip the main window need it too
            Directory.CreateDirectory(PathInfo.AppDataDir);
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mmv-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Private).Invoke(owner, args);
        }

        /// <summary>
        /// Runs action while the file cannot be written or deleted, as a file locked on Windows.
        /// </summary>
        public static void WhileLocked(string path, Action action)
        {
            string file = path.Replace('\\', '/');
            Process.Start("chattr", "+i " + file).WaitForExit();
            try
            {
                action();
            }
            finally
            {
                Process.Start("chattr", "-i " + file).WaitForExit();
            }
        }
    }
}
