using System.IO;
using System.Xml.Serialization;

namespace BrimeDex
{
    /// <summary>
    /// Reads an object of type T from an XML file written by XmlSerializer.
    /// </summary>
    public class XmlLoad<T>
    {
        public T LoadData(string FileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
