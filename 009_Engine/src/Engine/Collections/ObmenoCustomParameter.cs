/*
 * Represents a named, typed parameter whose name, type and value XML serialization writes as
 * attributes, with optional nested sub-parameters. The value is held as text and converted on
 * demand by GetRealValue, which understands only the type names string, bool and int and returns
 * null for any other. Clone makes a member copy but gives it its own deep copy of the
 * sub-parameter list, or null when that list is empty.
 */
using System.Xml.Serialization;

namespace Engine.Collections
{
    /// <summary>
    /// 用於自訂用對象的參數項目.
    /// 包含有Name, DataType, Value三個屬性
    /// </summary>
    public class ObmenoCustomParameter
    {
        #region Members
        private string m_Name;
        private string m_DataType;
        private string m_Value;
        /// <summary>
        /// Nested parameters, serialized as a SubParameters element with one Parameter element per
        /// item; may be null.
        /// </summary>
        [XmlArray("SubParameters"), XmlArrayItem("Parameter")]
        public ObmenoCustomParameterList SubParameters;
        #endregion

        #region Properties

        /// <summary>
        /// 取回或設定參數名稱
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// 取回或設定參數的Type
        /// </summary>
        [XmlAttribute]
        public string DataType
        {
            get
            {
                return m_DataType;
            }
            set
            {
                m_DataType = value;
            }
        }

        /// <summary>
        /// 取回或設定參數的值, 數值形態.
        /// </summary>
        [XmlAttribute]
        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
        #endregion

        #region Constructors
        public ObmenoCustomParameter() { }
        public ObmenoCustomParameter(string name, string typ, string val)
        {
            Name = name;
            DataType = typ;
            Value = val;
        }
        #endregion

        #region GetRealValue

        /// <summary>
        /// 取回參數的實際值
        /// </summary>
        public object GetRealValue()
        {
            return GetRealValue(DataType);
        }

        /// <summary>
        /// 取回參數的實際值
        /// </summary>
        /// <param name="dataTyp">參數值的DataType</param>
        public object GetRealValue(string dataTyp)
        {
            // Example: type "int" with Value "42" yields the boxed int 42. bool.Parse accepts
            // "true" or "false" in any case and throws FormatException otherwise. A null Value
            // throws ArgumentNullException for bool and int but is returned as is for string.
            switch (dataTyp)
            {
                case "string":
                    return Value;
                case "bool":
                    return bool.Parse(Value);
                case "int":
                    return int.Parse(Value);
                default:
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// 複製一份實體
        /// </summary>
        public ObmenoCustomParameter Clone()
        {
            // MemberwiseClone copies the three string fields and the SubParameters reference, so
            // the list is replaced below to keep the copies from sharing one list.
            ObmenoCustomParameter ret = (ObmenoCustomParameter)MemberwiseClone();
            if (SubParameters != null && SubParameters.Count > 0)
            {
                ret.SubParameters = SubParameters.Clone();
            }
            else
            {
                // An empty list becomes null in the copy.
                ret.SubParameters = null;
            }
            return ret;
        }
    }
}
