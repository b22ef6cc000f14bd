/*
 * Windows Forms panel that edits the five S3 connection values. The settings UI provider writes
 * values in through the properties and reads them back before serializing. Labels are localized
 * once in the constructor. The Settings property carries the settings object between those two
 * steps so it can be updated in place.
 */
using System;
using System.Windows.Forms;
using Ingest.Services;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;

namespace AmazonS3Transfer
{
   internal partial class CtrlS3FileSystemSettings : MtsUserControl
   {
      #region Instance Variables

      private bool m_LoadingCompleted;

      #endregion

      #region Constructor

      public CtrlS3FileSystemSettings()
      {
         InitializeComponent();

         loadLanguageTexts();

         m_LoadingCompleted = true;
      }

      #endregion

      #region Properties

      public string RegionName
      {
         get
         {
            // Reading the region also rewrites the bucket text box, trimmed and with backslashes
            // turned into slashes; for example, " a\\b " becomes "a/b". The region itself is
            // returned untrimmed.
            fixBucketName();
            return m_txtRegion.Text;
         }
         set
         {
            m_txtRegion.Text = value;
         }
      }

      public string BucketName
      {
         // Returned as typed; only RegionName's getter normalizes this box.
         get { return m_txtBucketName.Text; }
         set { m_txtBucketName.Text = value; }
      }

      public string AccessKey
      {
         get
         {
            // Access key, secret key and server are trimmed on read, so surrounding spaces never
            // reach the settings object.
            return m_txtAccessKey.Text.Trim();
         }
         set
         {
            m_txtAccessKey.Text = value;
         }
      }

      public string SecretKey
      {
         get
         {
            return m_txtSecretKey.Text.Trim();
         }
         set
         {
            m_txtSecretKey.Text = value;
         }
      }

      public string Server
      {
         get
         {
            return m_txtServer.Text.Trim();
         }
         set
         {
            m_txtServer.Text = value;
         }
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Set by the settings UI provider to the object it deserialized, and read back by it to
      /// update and reserialize.
      /// </summary>
      internal AmazonS3Settings Settings
      {
         get;
         set;
      }
      
      private void loadLanguageTexts()
      {
         var langProv = ServiceLocator.GetService<IObmenoLanguageProvider>();
         // Without a language provider, the labels keep the placeholder texts set in the designer.
         if (langProv == null)
            return;

         m_lblAccessKey.Text = langProv.GetStatement("AmazonS3", "AccessKey");
         m_lblSecretKey.Text = langProv.GetStatement("AmazonS3", "SecretKey");
         m_lblServer.Text = langProv.GetStatement("AmazonS3", "Server");
         m_lblRegion.Text = langProv.GetStatement("AmazonS3", "Region");
         m_lblBucketName.Text = langProv.GetStatement("AmazonS3", "BucketName");
      }

      private void fixBucketName()
      {
         var txt = m_txtBucketName.Text.Trim();
         // An empty or all-blank box is left untouched.
         if (string.IsNullOrEmpty(txt)) return;

         txt = txt.Replace('\\', '/');
         m_txtBucketName.Text = txt;
      }
      #endregion Private Methods
   }
}
