/*
 * Declares an empty class with only a parameterless constructor.
 */
using MyLib;
using MyLib.Data;
using MyLib.File;
using MyMarkdownViewer.Data;

namespace MyMarkdownViewer.Util
{
    public class Util
    {
        public Util()
        {
        }
    }
}
