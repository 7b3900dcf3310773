/*
 * Helpers shared by the tests: a fresh temporary folder, and access to the forms' private
 * members, since the tests drive the same handlers that the program's controls call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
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
        /// Until disposed, closes each message box that the program shows on this thread, as its
        /// user would, and counts it in closed.
        /// </summary>
        public static Timer CloseMessageBoxes(List<Form> closed)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        closed.Add(form);
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
