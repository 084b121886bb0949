/*
 * Adds XML round-tripping through XmlSerializer, built for T, to an Observable. Writing serializes
 * this instance either to a file or to a byte array, and ToString decodes that array as UTF-8
 * text. Reading returns a new T and leaves this instance unchanged. The file overloads wrap any
 * failure in an IOException that names the file, while the byte, stream and string overloads
 * return null or default(T) instead.
 */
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
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (StreamWriter StreamObj = new StreamWriter(FileName))
                {
                    serializer.Serialize(StreamObj, this);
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
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    using (StreamWriter writer = new StreamWriter(StreamObj))
                    {
                        // Disposing the writer flushes it before ToArray runs; ToArray still works
                        // after the MemoryStream has been closed by that disposal.
                        serializer.Serialize(writer, this);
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
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (StreamReader StreamObj = new StreamReader(FileName))
                {
                    return (T)serializer.Deserialize(StreamObj);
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
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                // Disposing the reader also closes the caller's stream.
                using (StreamReader StreamObj = new StreamReader(MemoryData))
                {
                    return (T)serializer.Deserialize(StreamObj);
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
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                // A null Data makes StringToMemoryStream return null, the StreamReader constructor
                // then throws, and the catch turns that into default(T).
                using (StreamReader StreamObj = new StreamReader(StringToMemoryStream(Data)))
                {
                    return (T)serializer.Deserialize(StreamObj);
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
                // The stream is created writable over the UTF-8 bytes of the input.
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

            // A failed write yields null here, which becomes an empty string.
            if (results == null || results.Length == 0)
                return String.Empty;
            else
                return UTF8Encoding.UTF8.GetString(results, 0, results.Length);
        }
    }
}
