/*
 * Converts objects to and from XML through XmlSerializer: as strings (plain UTF-8 text or Base64
 * of the bytes), as byte arrays or as files. Every public method turns a null input or any
 * exception into a null result, or false for the file writer, instead of throwing, so callers must
 * test the result. The overload taking extra types reuses serializers from a lock-guarded cache;
 * the others build a new serializer per call. Text from SerializeToXML must be read back with the
 * same base64 setting it was written with.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Engine.Utility
{
    public static class ObmenoSerializationHelper
    {
        /// <summary>
        /// Shared by all threads; every read and write of it happens under a lock on the dictionary
        /// itself.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> extraTypesSerializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// The key joins assembly-qualified names with '|', e.g. T|A|B for type T with extra types
        /// A and B; a null extra type adds an empty segment. Caching matters because XmlSerializer
        /// reuses its generated code only for serializers built from a type alone, so each uncached
        /// construction with extra types generates code again.
        /// </summary>
        private static XmlSerializer GetSerializer(Type typ, Type[] extraTypes)
        {
            StringBuilder key = new StringBuilder(typ.AssemblyQualifiedName);
            if (extraTypes != null)
                foreach (Type t in extraTypes)
                    key.Append('|').Append(t?.AssemblyQualifiedName);
            string k = key.ToString();
            lock (extraTypesSerializers)
            {
                XmlSerializer ser;
                if (!extraTypesSerializers.TryGetValue(k, out ser))
                {
                    ser = new XmlSerializer(typ, extraTypes);
                    extraTypesSerializers[k] = ser;
                }
                return ser;
            }
        }
        /// <summary>
        /// Reports an empty namespace for every node, so a file whose elements carry an xmlns still
        /// matches types declared without one.
        /// </summary>
        public class NamespaceIgnorantXmlTextReader : XmlTextReader
        {
            public NamespaceIgnorantXmlTextReader(string url) : base(url)
            {
            }

            public override string NamespaceURI => "";
        }

        /// <summary>
        /// With base64 the raw serialized bytes are encoded; otherwise they are decoded as UTF-8.
        /// Any failure, such as a type XmlSerializer cannot handle, gives null.
        /// </summary>
        public static string SerializeToXML(object obj, bool base64)
        {
            if (obj == null) return null;
            try
            {
                XmlSerializer ser = new XmlSerializer(obj.GetType());
                MemoryStream m = new MemoryStream(4096);
                ser.Serialize(m, obj);
                string res = null;

                if (base64)
                    res = Convert.ToBase64String(m.ToArray());
                else
                    res = System.Text.Encoding.UTF8.GetString(m.ToArray());
                m.Dispose();
                return res;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same as SerializeToXML without the text step: the serialized bytes, or null on null
        /// input or failure.
        /// </summary>
        public static byte[] SerializeToXML_Bytes(object obj)
        {
            if (obj == null) return null;
            MemoryStream m = null;
            try
            {
                XmlSerializer ser = new XmlSerializer(obj.GetType());
                m = new MemoryStream(4096);
                ser.Serialize(m, obj);
                byte[] res = m.ToArray();
                m.Dispose();
                return res;
            }
            catch
            {
                if (m != null) m.Dispose();
                return null;
            }

        }

        /// <summary>
        /// Base64 text is decoded to bytes before parsing, and the decoded XML is also written to
        /// the console.
        /// </summary>
        public static object DeserializeXML(string strXml, Type typ, bool base64)
        {
            if (string.IsNullOrEmpty(strXml)) return null;
            try
            {
                MemoryStream m = null;

                if (base64)
                {
                    byte[] t = Convert.FromBase64String(strXml);                                            

                    Console.WriteLine(System.Text.Encoding.UTF8.GetString(t));

                    m = new MemoryStream(t);

                }
                else
                    m = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strXml));

                m.Position = 0;
                XmlSerializer ser = new XmlSerializer(typ);
                var res = ser.Deserialize(m);
                m.Dispose();
                return res;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Like the overload above, but it takes extraTypes for derived or otherwise unknown types,
        /// uses a cached serializer, and writes the error message to the console.
        /// </summary>
        public static object DeserializeXML(string strXml, Type typ, bool base64, Type[] extraTypes)
        {
            if (string.IsNullOrEmpty(strXml)) return null;
            try
            {
                MemoryStream m = null;
                if (base64)
                    m = new MemoryStream(Convert.FromBase64String(strXml));
                else
                    m = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strXml));
                m.Position = 0;
                XmlSerializer ser = GetSerializer(typ, extraTypes);
                var res = ser.Deserialize(m);
                m.Dispose();
                return res;

            }
            catch (Exception xc)
            {
                Console.WriteLine(xc.Message + xc.InnerException?.ToString());
                return null;
            }
        }

        /// <summary>
        /// Parses XML bytes such as those from SerializeToXML_Bytes; null data or a parse failure
        /// gives null.
        /// </summary>
        public static object DeserializeXML(byte[] data, Type typ)
        {
            if (data == null) return null;
            try
            {
                MemoryStream m = new MemoryStream(data);
                m.Position = 0;
                XmlSerializer ser = new XmlSerializer(typ);
                var res = ser.Deserialize(m);
                m.Dispose();
                return res;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Returns false when obj is null or serialization fails, since the text is then null, and
        /// when the file cannot be written; an existing file is overwritten.
        /// </summary>
        public static bool SerializeToXML_File(string filePath, object obj, bool base64)
        {
            StreamWriter sw = null;
            try
            {
                string text = SerializeToXML(obj, base64);
                if (string.IsNullOrEmpty(text)) return false;
                sw = new StreamWriter(filePath, false);
                sw.Write(text);
                sw.Close(); sw = null;
                return true;
            }
            catch
            {
                if (sw != null) sw.Dispose();
                return false;
            }
        }

        /// <summary>
        /// A missing file gives null without an exception. The whole file is read as text and
        /// passed to DeserializeXML, so base64 must match how the file was written.
        /// </summary>
        public static object DeserializeXML_File(string filePath, Type typ, bool base64)
        {
            if (!File.Exists(filePath)) return null;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filePath);
                string text = sr.ReadToEnd();
                sr.Close(); sr = null;
                object res = DeserializeXML(text, typ, base64);
                return res;
            }
            catch (Exception)
            {
                if (sr != null) sr.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Reads plain XML only, never Base64; the reader is closed in finally on success and
        /// failure alike.
        /// </summary>
        public static object DeserializeXML_FileIgnoreNameSpaces(string filePath, Type typ)
        {
            if (!File.Exists(filePath)) return null;
            NamespaceIgnorantXmlTextReader xtr = null;
            try
            {
                xtr = new NamespaceIgnorantXmlTextReader(filePath);
                XmlSerializer ser = new XmlSerializer(typ);
                return ser.Deserialize(xtr);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (xtr != null)
                    xtr.Close();
            }
        }
    }
}
