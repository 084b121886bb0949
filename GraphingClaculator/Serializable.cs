using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace GraphingClaculator
{
    public class Serializable<T> : Observable
    {
        public void WriteXML(String FileName)
        {
            try
            {
                XmlSerializer TypeObj = new XmlSerializer(typeof(T));

                using (StreamWriter StreamObj = new StreamWriter(FileName))
                {
                    TypeObj.Serialize(StreamObj, this);
                }
            }
            catch (Exception exc)
            {
                throw new IOException("\"" + FileName + "\" could not be written.", exc);
            }
        }

        public byte[] WriteXML()
        {
            try
            {
                using (MemoryStream StreamObj = new MemoryStream())
                {
                    XmlSerializer TypeObj = new XmlSerializer(typeof(T));
                    using (StreamWriter StreamWriter = new StreamWriter(StreamObj))
                    {
                        TypeObj.Serialize(StreamWriter, this);
                    }
                    return StreamObj.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        public T ReadXML(String FileName)
        {
            try
            {
                XmlSerializer TypeObj = new XmlSerializer(typeof(T));

                using (StreamReader StreamObj = new StreamReader(FileName))
                {
                    return (T)TypeObj.Deserialize(StreamObj);
                }
            }
            catch (Exception exc)
            {
                throw new IOException("\"" + FileName + "\" could not be read.", exc);
            }
        }

        public T ReadXML(Stream MemoryData)
        {
            try
            {
                XmlSerializer TypeObj = new XmlSerializer(typeof(T));

                using (StreamReader StreamObj = new StreamReader(MemoryData))
                {
                    return (T)TypeObj.Deserialize(StreamObj);
                }
            }
            catch
            {
                return default(T);
            }
        }

        public static T ReadXmlString(String Data)
        {
            try
            {
                XmlSerializer TypeObj = new XmlSerializer(typeof(T));

                using (StreamReader StreamObj = new StreamReader(StringToMemoryStream(Data)))
                {
                    return (T)TypeObj.Deserialize(StreamObj);
                }
            }
            catch
            {
                return default(T);
            }
        }

        public static MemoryStream StringToMemoryStream(String InputData)
        {
            try
            {
                return new MemoryStream(UTF8Encoding.UTF8.GetBytes(InputData), true);
            }
            catch
            {
                return null;
            }
        }

        public override string ToString()
        {
            Byte[] results = WriteXML();

            if (results == null || results.Length == 0)
                return String.Empty;
            else
                return UTF8Encoding.UTF8.GetString(results, 0, results.Length);
        }
    }
}
