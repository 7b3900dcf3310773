/*
 * Base of the settings classes that are kept as XML files. LoadFromXml reads an object of the
 * given type back, or gives null when the file is missing or cannot be read; SaveToXml writes the
 * object's public properties.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using MyLib.Util;

namespace MyLib.Data
{
    /// <summary>
    /// XMLで保存する設定データ
    /// </summary>
    public abstract class AppData
    {
        /// <summary>
        /// XMLから読み込む
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="type">データの型</param>
        /// <returns>データ(読めなかった場合はnull)</returns>
        public static object LoadFromXml(string path, Type type)
        {
            object ret = null;

            if (System.IO.File.Exists(path))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
                    {
                        ret = new XmlSerializer(type).Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Critical(ex);
                }
            }

            return ret;
        }

        /// <summary>
        /// XMLへ保存する
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="data">データ</param>
        public static void SaveToXml(string path, object data)
        {
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                new XmlSerializer(data.GetType()).Serialize(writer, data);
            }
        }
    }
}
