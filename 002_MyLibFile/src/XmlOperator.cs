/*
 * Writes an object of type T to an XML file and reads it back with XmlSerializer. Both directions
 * use UTF-8, and Deserialize must be given the same T that was serialized.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace MyLib.File
{
    public class XmlOperator
    {
        public void Serialize<T>(string file, T data)
        {
            var xs = new XmlSerializer(typeof(T));
            // The file is overwritten, not appended to.
            using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
            {
                xs.Serialize(sw, data);
            }
        }


        public T Deserialize<T>(string file)
        {
            T result;
            var xs = new XmlSerializer(typeof(T));

            using (var sr = new StreamReader(file, Encoding.UTF8))
            {
                result = (T) xs.Deserialize(sr);
            }

            return result;
        }
    }
}
