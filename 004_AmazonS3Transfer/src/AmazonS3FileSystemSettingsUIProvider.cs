/*
 * Bridges the serialized S3 settings string and the in-place settings panel. The panel is created
 * on first request and filled from the current string. After that, reading SerializedSettings
 * first copies the panel's fields back and reserializes them, and assigning it pushes the new
 * values into the panel if one exists. While no panel has been created, the string passes through
 * unchanged.
 */
using Engine.Utility.UI;
using Ingest.Services;

namespace AmazonS3Transfer
{
   internal class AmazonS3FileSystemSettingsUIProvider : IGenericSettingsUIProvider
   {
      /// <summary>
      /// Last known serialized form. It goes stale while the panel is being edited, until the
      /// getter refreshes it.
      /// </summary>
      private string m_SerializedSettings;
      private CtrlS3FileSystemSettings m_ctrlSettinsPanel;

      #region IGenericSettingsUIProvider impl

      public bool SupportsInplacePanel
      {
         get { return (true); }
      }

      public bool SupportsExternalWindow
      {
         get { return (false); }
      }

      public string SerializedSettings
      {
         get
         {
            // Reading from the panel first means edits made in the UI take precedence over the
            // stored string.
            readSettingsFromPanel();
            return (m_SerializedSettings);
         }
         set
         {
            m_SerializedSettings = value;
            if (m_ctrlSettinsPanel != null) putSettingsToPanel();
         }
      }

      public object GetSettingsPanel()
      {
         if (m_ctrlSettinsPanel == null)
         {
            m_ctrlSettinsPanel = new CtrlS3FileSystemSettings();
            putSettingsToPanel();
         }
         return (m_ctrlSettinsPanel);
      }

      public void ShowExternalWindow(bool asDialog)
      {
         throw new System.NotSupportedException("External window is not supported.");
      }
      #endregion IGenericSettingsUIProvider impl

      #region IPluginSettingsUIProvider impl
      private void putSettingsToPanel()
      {
         // A null result from Deserialize is replaced by default settings, so the panel always has
         // an object to show and to write back into.
         var settings = AmazonS3Settings.Deserialize(m_SerializedSettings);
         if (settings == null)
            settings = new AmazonS3Settings();

         m_ctrlSettinsPanel.Server = settings.Server;
         m_ctrlSettinsPanel.RegionName = settings.Region;
         m_ctrlSettinsPanel.BucketName = settings.BucketName;
         m_ctrlSettinsPanel.AccessKey = settings.AccessKey;
         m_ctrlSettinsPanel.SecretKey = settings.SecretKey;
         m_ctrlSettinsPanel.Settings = settings;
      }

      private void readSettingsFromPanel()
      {
         if (m_ctrlSettinsPanel != null)
         {
            // The object handed to the panel in putSettingsToPanel is updated in place and
            // reserialized. RegionName is read before BucketName, and its getter normalizes the
            // bucket text box, so the bucket value read next already uses forward slashes.
            var settings = m_ctrlSettinsPanel.Settings;
            settings.Server = m_ctrlSettinsPanel.Server;
            settings.Region = m_ctrlSettinsPanel.RegionName;
            settings.BucketName = m_ctrlSettinsPanel.BucketName;
            settings.AccessKey = m_ctrlSettinsPanel.AccessKey;
            settings.SecretKey = m_ctrlSettinsPanel.SecretKey;

            m_SerializedSettings = settings.SerializeToBase64String();
         }
      }
      #endregion // IPluginSettingsUIProvider impl

   }
}
