using System;
using Engine.Utility.IO;
using Engine.Utility.UI;
using Engine.Utility.Language;
using Ingest.Services;


namespace AmazonS3Transfer
{
   internal class AmazonS3FileSystemType : IFileSystemType
   {
      #region IFileSystemType impl

      public string TypeName
      {
         get { return ("Amazon S3"); }
      }
 
      public string DisplayName
      {
         get
         {
            return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("AmazonS3", "AmazonS3");
         }
      }

      public bool IsValidPath(string pathToCheck)
      {
         if (string.IsNullOrWhiteSpace(pathToCheck)) return (false);

         return (pathToCheck.Trim().StartsWith("s3://"));
      }

      public IFileSystem Create(string serializedSettings)
      {
         var settings = AmazonS3Settings.Deserialize(serializedSettings);
         // Undecodable or empty settings fall back to defaults instead of failing, so a file
         // system is always returned.
         if (settings == null)
            settings = new AmazonS3Settings();


         return (new AmazonS3FileSystem 
            { 
               Server = settings.Server,
               Region = settings.Region,
               BucketName = settings.BucketName, 
               AccessKey = settings.AccessKey, 
               SecretKey = settings.SecretKey, 
               Settings = settings
            });
      }


      public IFileSystem CreateByConnectionString(string path)
      {
         if (string.IsNullOrEmpty(path)) throw new Exception("Connection string is empty.");
         if (!IsValidPath(path)) throw new Exception("Invalid connection string.");

         path = path.Trim();
         path = path.Remove(0, 5);
         var args = path.Split('|');

         return (new AmazonS3FileSystem()
         {
            Server = args[0],
            Region = args[1],
            BucketName = args[2],
            AccessKey = args[3],
            SecretKey = args[4]
         });
      }

      public string GetConnectionString(string serializedSettings)
      {
         var settings = AmazonS3Settings.Deserialize(serializedSettings);
         // Null tells the caller that no connection string can be built.
         if (settings == null) return (null);

         return ("s3://" + settings.Server + "|" + settings.Region + "|" + settings.BucketName + "|" + settings.AccessKey + "|" + settings.SecretKey);
      }

      public IGenericSettingsUIProvider CreateSettingsUIProvider()
      {
         return (new AmazonS3FileSystemSettingsUIProvider());
      }

      #endregion // IFileSystemType impl
   }
}
