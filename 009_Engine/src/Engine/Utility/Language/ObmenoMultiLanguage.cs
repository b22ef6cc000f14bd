/*
 * Keeps the catalogue of available languages and the one currently loaded, and forwards every text
 * lookup to it. The constructor reads the list file at once; LoadLanguage then loads a language's
 * packs and makes it current. Until the first LoadLanguage call no language is current, so the
 * lookup members, LanguageCode and LanguageName throw NullReferenceException. LanguageChanged
 * fires after each successful load so listeners can refresh their texts.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Engine.Utility.Language
{
    public sealed class ObmenoMultiLanguage : IObmenoLanguageProvider
    {
        #region Constants
        public const string LanguageFileExtension = ".lng";
        public const string LanguagePackageExtension = ".xml";
        #endregion

        #region Properties
        string m_LanguagesFolder = "\\Languages";
        string m_ListFileName = "Languages.dat";
        ObmenoLanguage m_CurrentLanguage;

        Dictionary<string, ObmenoLanguage> m_Languages;
        #endregion

        #region Events
        public event EventHandler LanguageChanged;

        void onLanguageChanged()
        {
            if (LanguageChanged != null)
                LanguageChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The folder is made absolute and only the file name of listFileName is kept, so the list
        /// must sit directly in that folder.
        /// </summary>
        public ObmenoMultiLanguage(string languagesFolder, string listFileName)
        {
            m_LanguagesFolder = Path.GetFullPath(languagesFolder);
            m_ListFileName = Path.GetFileName(listFileName);
            Initialize();
        }
        #endregion

        #region Private Members

        void Initialize()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(m_LanguagesFolder, m_ListFileName));

            XmlNodeList nodeList = doc.SelectNodes("LanguageList/Language");            
            // Keyed by Code; two entries with the same code throw from Add.
            m_Languages = new Dictionary<string, ObmenoLanguage>(nodeList.Count);
            for (int i = 0; i < nodeList.Count; i++)
            {
                ObmenoLanguage am= ObmenoLanguage.CreateSimple(nodeList[i]);
                m_Languages.Add(am.Code, am);
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// An unknown code throws KeyNotFoundException. The current language changes only after
        /// Load succeeds, so a failing load leaves the previous one current. The event fires even
        /// when the same code is loaded again.
        /// </summary>
        public void LoadLanguage(string code)
        {
            ObmenoLanguage l = m_Languages[code];
            l.Load(m_LanguagesFolder);
            m_CurrentLanguage = l;
            onLanguageChanged();
        }

        /// <summary>
        /// A new array on each call, so callers cannot change the catalogue through it.
        /// </summary>
        public ObmenoLanguage[] Languages
        {
            get
            {
                ObmenoLanguage[] r = new ObmenoLanguage[m_Languages.Values.Count];
                m_Languages.Values.CopyTo(r, 0);
                return r;
            }
        }

        public string LanguageCode => m_CurrentLanguage.Code;

        public string LanguageName => m_CurrentLanguage.Name;


        #endregion

        #region Implementations

        public string GetStatement(string grp, string key)
        {
            return m_CurrentLanguage.GetStatement(grp, key);
        }

        public string TryGetStatement(string pack, string key, bool returnKey)
        {
            return m_CurrentLanguage.TryGetStatement(pack, key, returnKey);
        }

        public string GetStatement(string key)
        {
            return m_CurrentLanguage.GetStatement(key);
        }

        /// <summary>
        /// A full key like "General.OK" splits into pack General and key OK. Text after a second
        /// dot is ignored, and a key with no dot throws IndexOutOfRangeException.
        /// </summary>
        public string GetStatement(string key, bool isFullKey)
        {
            if (isFullKey)
            {
                var sp = key.Split('.');
                return GetStatement(sp[0], sp[1]);
            }
            else return GetStatement(key);
        }
        #endregion
    }
}
