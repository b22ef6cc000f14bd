//------------------------------------------------------------------------------------------------
// @ KeyManager.cs
//	ê›íË
//------------------------------------------------------------------------------------------------
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Engine.Utility {

    /// <summary>
    /// Hotkey table with an on/off switch, stored as XML under a HotkeySettings root. Lookups
    /// return nothing while it is disabled, and the path it was loaded from is kept so Save() can
    /// write back to it.
    /// </summary>
    [XmlRoot("HotkeySettings")]
    public class MI2HotkeySettings
    {
        [XmlElement]
        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }
            set
            {
                this.m_IsEnabled = value;
            }
        }

        /// <summary>
        /// The setter ignores null, so once construction has assigned a list the property never
        /// returns null.
        /// </summary>
        public List<MI2Hotkey> Hotkeys {
            get {
                return m_Hotkeys;
            }
            set {
                if (value != null)
                    m_Hotkeys = value;
            }
        }

        /// <summary>
        /// Raised after Save has written and closed the file.
        /// </summary>
        public event EventHandler SettingsSaved;

        public MI2HotkeySettings()
        {
            Hotkeys     = new List<MI2Hotkey>();
            m_IsEnabled = true;
        }

        /// <summary>
        /// Deep copy: each hotkey is cloned so edits to the copy leave src untouched. The loaded
        /// file path is not carried over, so the copy needs Save(string) with an explicit path.
        /// </summary>
        public MI2HotkeySettings(MI2HotkeySettings src)
        {
            IsEnabled     = src.IsEnabled;
            Hotkeys     = new List<MI2Hotkey>(src.Hotkeys.Count);
            
            for (int i = 0; i < src.Hotkeys.Count; i++)
            {
                Hotkeys.Add(src.Hotkeys[i].Clone());
            }
        }

        /// <summary>
        /// Copies into an existing object in place, clearing dest's list first, so code holding
        /// dest keeps seeing the same instance; dest's file path and event handlers stay as they
        /// were.
        /// </summary>
        public void CopyTo(MI2HotkeySettings dest) {
            dest.IsEnabled  = this.IsEnabled;
            dest.Hotkeys.Clear();
            for (int i = 0; i < this.Hotkeys.Count; i++) {
                dest.Hotkeys.Add(this.Hotkeys[i].Clone());
            }
        }

        #region ÉÅÉjÉÖÅ[ÉRÉ}ÉìÉhÇ©ÇÁÉzÉbÉgÉLÅ[èÓïÒÇéÊìæÇ∑ÇÈ
        /// <summary>
        /// ÉÅÉjÉÖÅ[ÉRÉ}ÉìÉhÇ©ÇÁÉzÉbÉgÉLÅ[èÓïÒÇéÊìæÇ∑ÇÈ
        /// </summary>
        /// <param name="cmdName"></param>
        /// <returns></returns>
        public MI2Hotkey GetMenuCommand(string cmdName)
        {
            // Disabled settings behave as if no hotkey exists; the name comparison is exact and
            // case-sensitive, and with duplicates the first matching entry wins.
            if (!this.IsEnabled)
                return null;

            for (int i=0; i<this.m_Hotkeys.Count; i++)
            {
                if (this.m_Hotkeys[i].MenuCommand == cmdName)
                    return this.m_Hotkeys[i];
            }
            return null;
        }
        #endregion

        #region ÉÅÉjÉÖÅ[ÉRÉ}ÉìÉhÇ©ÇÁÉzÉbÉgÉLÅ[èÓïÒÇéÊìæÇ∑ÇÈ
        /// <summary>
        /// ÉÅÉjÉÖÅ[ÉRÉ}ÉìÉhÇ©ÇÁÉzÉbÉgÉLÅ[èÓïÒÇéÊìæÇ∑ÇÈ
        /// </summary>
        /// <param name="keyCode"></param>
        /// <returns></returns>
        public MI2Hotkey GetHotkey(int keyCode)
        {
            if (!this.IsEnabled)
                return null;

            for (int i=0; i<this.m_Hotkeys.Count; i++)
            {
                // The comparison is on the whole int, so any modifier bits in it must match too;
                // the first match wins.
                if (this.m_Hotkeys[i].KeyData == keyCode)
                    return this.m_Hotkeys[i];
            }
            return null;
        }
        #endregion

        #region ê›íËÇï€ë∂
        /// <summary>
        /// Writes back to the path recorded by LoadFromFile; an object not loaded from a file has
        /// no path here.
        /// </summary>
        public void Save() {
            this.Save(this.m_FilePath);
        }

        public void Save(string filePath) {
            FileInfo fi     = new FileInfo(filePath);
            // A read-only attribute on an existing file is cleared so the overwrite can open it.
            if (fi.Exists && fi.IsReadOnly) {
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            // FileMode.Create truncates an existing file, so the XML fully replaces the old
            // contents.
            FileStream fs   = new FileStream(filePath, FileMode.Create, FileAccess.Write);

            XmlSerializer xs    = new XmlSerializer(typeof(MI2HotkeySettings));
            xs.Serialize(fs, this);

            fs.Close();

            // Fires only after the stream is closed, so handlers that reread the file see the
            // complete XML.
            if (this.SettingsSaved != null) {
                this.SettingsSaved(this, EventArgs.Empty);
            }
        }
        #endregion

        #region ê›íËÇì«Ç›çûÇﬁ
        public static MI2HotkeySettings LoadFromFile(string filePath)
        {
            FileStream fs           = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            XmlSerializer xs        = new XmlSerializer(typeof(MI2HotkeySettings));
            MI2HotkeySettings ret   = xs.Deserialize(fs) as MI2HotkeySettings;

            fs.Dispose();
            // The file path is private and not part of the XML, so it is filled in after
            // deserializing.
            ret.m_FilePath = filePath;

            return ret;
        }
        #endregion

        private List<MI2Hotkey> m_Hotkeys;
        private bool m_IsEnabled;

        private string m_FilePath;
    }

    /// <summary>
    /// One hotkey entry; each public field is written as an XML attribute of its Hotkey element.
    /// </summary>
    [XmlRoot("Hotkey")]
    public class MI2Hotkey {
        [XmlAttribute]
        public string MenuCommand;

        [XmlAttribute]
        public string Group;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Description;
        
        [XmlAttribute]
        public int ActionID;
        
        [XmlAttribute]
        public int KeyData;

        [XmlAttribute]
        public string KeyString;

        public MI2Hotkey Clone() {
            // A shallow copy is enough because every field is a string or an int.
            return (MI2Hotkey)this.MemberwiseClone();
        }

        #region ÉLÅ[èÓïÒÇ©ÇÁÇ∆ÇÃÉ}ÉbÉ`É`ÉFÉbÉN
        /// <summary>
        /// ÉLÅ[èÓïÒÇ©ÇÁÇ∆ÇÃÉ}ÉbÉ`É`ÉFÉbÉN
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public bool CheckKeys(int keys)
        {
            return (this.KeyData == keys);
        }
        #endregion


        #region ÉLÅ[ÉRÅ[Éhï∂éöóÒìô
        /// <summary>
        /// ÉLÅ[çÄñ⁄É[Éhïﬁ∞—¿Ê›
        /// </summary>
        /// <param name="HotKeyNo"></param>
        /// <returns></returns>
        public static string CreateHotKeyString(int HotKeyNo)
        {
            // KeyEventArgs splits the int into modifier flags and a key code, which are joined in
            // the fixed order Alt, Ctrl, Shift, then the key name; e.g. Keys.Control | Keys.Shift
            // | Keys.F5 gives "Ctrl+Shift+F5" and Keys.A alone gives "A".
            KeyEventArgs e = new KeyEventArgs((Keys)HotKeyNo);
            string ret = "";
            if (e.Alt) ret = "Alt";
            if (e.Control)
            {
                if (ret != "")
                    ret += "+Ctrl";
                else
                    ret = "Ctrl";
            }
            if (e.Shift)
            {
                if (ret != "")
                    ret += "+Shift";
                else
                    ret = "Shift";
            }
            if (ret == "")
                ret = ((Keys)e.KeyValue).ToString();
            else
                ret = ret + "+" + ((Keys)e.KeyValue).ToString();
            return ret;
        }
        #endregion
    }
}
