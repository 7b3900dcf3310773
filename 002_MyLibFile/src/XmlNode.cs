/*
 * Declares an empty class that has only a parameterless constructor and holds no data.
 */
namespace MyLib.File
{
    public class XmlNode
    {
        public XmlNode()
        {
        }
    }
}
