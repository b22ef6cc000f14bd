/*
 * Holds the connection values for one S3 target and converts them to and from the encoded XML
 * string the other classes store. Deserialize and SerializeToBase64String are used as a pair, and
 * callers treat a null from Deserialize as no settings.
 */
using Engine.Utility;

namespace AmazonS3Transfer
{
   public class AmazonS3Settings
   {

      #region Properties

      /// <summary>
      /// Only for Backblaze S3
      /// </summary>
      public string Server { get; set; }
      public string Region { get; set; }
      public string BucketName { get; set; }
      public string AccessKey { get; set; }
      public string SecretKey { get; set; }

      #endregion // Properties

      #region Methods

      public static AmazonS3Settings Deserialize(string base64XML)
      {
         return ((AmazonS3Settings)ObmenoSerializationHelper.DeserializeXML(base64XML, typeof(AmazonS3Settings), true));
      }

      public string SerializeToBase64String()
      {
         return (ObmenoSerializationHelper.SerializeToXML(this, true));
      }

      #endregion // Methods
   }
}
