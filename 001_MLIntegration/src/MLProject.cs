using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MLIntegration
{
    /// <summary>
    /// A metadata project file: a name and the tree of project fields offered in the field list.
    /// Open reads the file, GetFields builds RootField from it, Close lets the read data go.
    /// </summary>
    [XmlRoot("Project")]
    public class MLProject
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlArrayItem("Field")]
        public List<MLField> Fields { get; set; }

        [XmlIgnore]
        public string FilePath { get; private set; }

        [XmlIgnore]
        public MLField RootField { get; private set; }

        public static MLProject LoadFromFile(string filePath)
        {
            return new MLProject { FilePath = filePath, Name = Path.GetFileNameWithoutExtension(filePath) };
        }

        public bool Open()
        {
            try
            {
                using (StreamReader reader = new StreamReader(FilePath))
                {
                    MLProject data = (MLProject)new XmlSerializer(typeof(MLProject)).Deserialize(reader);
                    Name = data.Name ?? Name;
                    Fields = data.Fields ?? new List<MLField>();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool GetFields()
        {
            if (Fields == null)
                return false;
            RootField = new MLField { FieldType = CasFieldType.Group, Name = Name, ChildFields = Fields };
            return Fields.Count > 0;
        }

        public void Close()
        {
            Fields = null;
        }
    }
}
