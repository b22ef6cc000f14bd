/*
 * Loads one language's translated texts from XML and answers lookups by pack and key. A language
 * is first created bare from a list entry by CreateSimple, holding only its code, name and main
 * file. Load must run before any lookup finds text: until then the pack dictionary is empty. Load
 * reads the main file's list of package files and parses each through
 * ObmenoLanguagePack.LoadPackages. Packs that share a key are folded into one. A lookup goes from
 * the language to its pack dictionary, then to that pack's own key-to-text dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Engine.Utility.Language
{
    public class ObmenoLanguage
    {
        #region Properties

        string m_Name;
        string m_Code;
        string m_MainFile;

        /// <summary>
        /// Packs by their Key attribute; packs with the same key from different files end up merged
        /// into one entry.
        /// </summary>
        Dictionary<string, ObmenoLanguagePack> m_Packages;
        /// <summary>
        /// File names read by the last Load, main file first, each taken relative to the main
        /// file's folder.
        /// </summary>
        string[] m_FileList;
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so instances come only from CreateSimple.
        /// </summary>
        ObmenoLanguage()
        {
            m_Packages = new Dictionary<string, ObmenoLanguagePack>(1);
        }
        #endregion

        #region Public Members

        public string Name => m_Name;        

        public string Code => m_Code;

        public string MainFile { get => m_MainFile; set => m_MainFile = value; }

        /// <summary>
        /// A missing pack or key throws KeyNotFoundException.
        /// </summary>
        /// <summary>
        /// The text of key in pack; the key itself where the language has no such text.
        /// </summary>
        public string GetStatement(string pack, string key)
        {
            return TryGetStatement(pack, key, true);
        }

        /// <summary>
        /// Searches every pack in dictionary order and returns the first match. Gives the key itself
        /// when no pack has it.
        /// </summary>
        public string GetStatement(string key)
        {
            foreach (var item in m_Packages.Values)
                if (item.Contains(key))
                    return item.Get(key);
            return key;
        }

        /// <summary>
        /// With returnKey false, a missing pack or a missing key gives null instead of the key: for
        /// an absent pack "General", GetStatement gives "OK" back for key "OK", while this gives
        /// null.
        /// </summary>
        public string TryGetStatement(string pack, string key, bool returnKey)
        {
            ObmenoLanguagePack p;
            if (!m_Packages.TryGetValue(pack, out p))
                return returnKey ? key : null;
            return p.TryGet(key, returnKey);
        }
        #endregion

        #region Overriden Members
        public override string ToString()
        {
            return "[" + m_Code + "] " + m_Name;
        }
        #endregion

        #region Internals
        /// <summary>
        /// Clears and refills the packs from baseFolder joined with MainFile. The root must be a
        /// Language element. Its PackageFiles/File entries name more files through their Path
        /// attribute, and an entry without Path throws.
        /// </summary>
        internal void Load(string baseFolder)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(baseFolder, m_MainFile));

            // Cleared first so a reload replaces the previous language's packs instead of adding
            // to them.
            m_Packages.Clear();

            XmlNode nd = doc.SelectSingleNode("Language");

            // Slot 0 holds the main file itself, so two File entries give an array of three names.
            int packageCount = 1;
            XmlNodeList packageFileList = nd.SelectNodes("PackageFiles/File");
            if (packageFileList != null)
                packageCount += packageFileList.Count;

            m_FileList = new string[packageCount];
            // Only the name is kept because every entry is later joined to the main file's folder,
            // not to baseFolder.
            m_FileList[0] = Path.GetFileName(m_MainFile);

            if (packageFileList != null)
                for (int i = 0; i < packageFileList.Count; i++)
                    m_FileList[i + 1] = packageFileList[i].Attributes["Path"].Value;



            // all packages in languagefile
            string folderPath = Path.GetDirectoryName(Path.Combine(baseFolder, m_MainFile));

            for (int i = 0; i < m_FileList.Length; i++)
            {
                // A file whose root is not Language, whose Code differs from this language, or
                // that has no packages yields null and is skipped.
                var packs = ObmenoLanguagePack.LoadPackages(Path.Combine(folderPath, m_FileList[i]), Code);
                if (packs != null)
                {
                    for (int j = 0; j < packs.Count; j++)
                    {
                        var pack = packs[j];
                        // An existing key is merged without replacement, so the same item key in
                        // one pack across two files throws and ends Load with only the packs read
                        // so far.
                        if (!m_Packages.ContainsKey(pack.Key))
                            m_Packages.Add(packs[j].Key, packs[j]);
                        else
                            m_Packages[pack.Key].Merge(pack, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Code, Name and File attributes of a language-list entry; a missing attribute
        /// throws NullReferenceException. No package is read here.
        /// </summary>
        internal static ObmenoLanguage CreateSimple(XmlNode nd)
        {
            return new ObmenoLanguage()
            {
                m_Code = nd.Attributes["Code"].Value,
                m_Name = nd.Attributes["Name"].Value,
                MainFile = nd.Attributes["File"].Value
            };
        }

        #endregion
    }

    /// <summary>
    /// One named group of key-to-text entries, built only by FromXML.
    /// </summary>
    class ObmenoLanguagePack
    {
        #region Properties
        string m_Key;
        string m_Name;
        string m_Description;

        Dictionary<string, string> m_Contents;
        #endregion

        #region Constructors
        ObmenoLanguagePack()
        { }
        #endregion

        #region Internals

        internal string Key => m_Key;

        internal string Name => m_Name;

        internal string Description => m_Description;

        /// <summary>
        /// Callers test Contains first; an absent key throws KeyNotFoundException from the
        /// dictionary.
        /// </summary>
        internal string Get(string key)
        {
            if (m_Contents == null)
                return null;
            return m_Contents[key];
        }

        internal string TryGet(string key, bool returnKey)
        {
            if (m_Contents == null)
                return null;
            if (m_Contents.ContainsKey(key))
                return m_Contents[key];
            else if (returnKey)
                return key;
            else return null;
        }

        internal bool Contains(string key)
        {
            return m_Contents.ContainsKey(key);
        }

        /// <summary>
        /// Copies the other pack's entries into this one. With replaceExistingEntries false, the
        /// first duplicate key throws after the keys before it have already been added.
        /// </summary>
        internal void Merge(ObmenoLanguagePack pack, bool replaceExistingEntries)
        {
            foreach (var item in pack.m_Contents.Keys)
            {
                if (!m_Contents.ContainsKey(item))
                    m_Contents.Add(item, pack.m_Contents[item]);
                else
                {
                    if (replaceExistingEntries)
                        m_Contents[item] = pack.m_Contents[item];
                    else
                        throw new Exception("The key '" + item + "' already exist in the pack.");
                }
            }
        }

        /// <summary>
        /// Every rejected case returns null rather than an empty list, and Load tests for that.
        /// </summary>
        internal static List<ObmenoLanguagePack> LoadPackages(string filePath, string langCode)
        {
            XmlDocument doc = new XmlDocument();

            doc.Load(filePath);
            XmlNode nd = doc.SelectSingleNode("Language");
            if (nd == null)
                return null;

            // A root without a Code attribute throws here; a differing code quietly skips the
            // file.
            if (nd.Attributes["Code"].Value != langCode)
                return null;

            XmlNodeList packageList = nd.SelectNodes("Packages/Package");

            if (packageList == null || packageList.Count == 0)
                return null;

            List<ObmenoLanguagePack> packs = new List<ObmenoLanguagePack>(packageList.Count);
            for (int i = 0; i < packageList.Count; i++)
            {
                var pack = FromXML(packageList[i]);
                if (pack != null)
                    packs.Add(pack);
            }
            return packs;
        }

        /// <summary>
        /// Key, Name and Description are all required, as are each Item child's Key and Value; two
        /// Items with one key throw ArgumentException from Dictionary.Add.
        /// </summary>
        internal static ObmenoLanguagePack FromXML(XmlNode nd)
        {
            ObmenoLanguagePack pack = new ObmenoLanguagePack();
            pack.m_Key = nd.Attributes["Key"].Value;
            pack.m_Name = nd.Attributes["Name"].Value;
            pack.m_Description = nd.Attributes["Description"].Value;
            XmlNodeList itemList = nd.SelectNodes("Item");
            if (itemList == null)
            {
                pack.m_Contents = new Dictionary<string, string>();
                return pack;
            }
            pack.m_Contents = new Dictionary<string, string>(itemList.Count);
            for (int i = 0; i < itemList.Count; i++)
            {
                XmlNode lineNd = itemList[i];
                pack.m_Contents.Add(lineNd.Attributes["Key"].Value, lineNd.Attributes["Value"].Value);
            }
            return pack;
        }
        #endregion
    }
}
