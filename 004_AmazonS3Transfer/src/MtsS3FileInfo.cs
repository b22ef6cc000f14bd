/*
 * Plain snapshot of an S3 object's name, directory, extension, size and existence, copied from the
 * SDK info by AmazonS3FileSystem.GetFileInfo. Internal setters keep outside code from changing it.
 */
using Engine.Utility.IO;

namespace AmazonS3Transfer
{
   internal class MtsS3FileInfo : IFileInfo
   {
      #region Properties
      public string DirectoryName
      {
         get; internal set;
      }
      public bool Exists
      {
         get; internal set;
      }
      public string Extension
      {
         get; internal set;
      }
      public long Length
      {
         get; internal set;
      }
      public string Name
      {
         get; internal set;
      }
      #endregion // Properties
   }
}
