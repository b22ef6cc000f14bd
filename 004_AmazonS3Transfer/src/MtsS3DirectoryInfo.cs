/*
 * Plain snapshot of an S3 directory's existence, name and write times, filled by
 * AmazonS3FileSystem.GetDirectoryInfo. Internal setters mean only this assembly can set the
 * values.
 */
using System;
using Engine.Utility.IO;

namespace AmazonS3Transfer
{
   internal class MtsS3DirectoryInfo : IDirectoryInfo
   {
      #region Properties
      public bool Exists
      {
         get; internal set;
      }
      public string Name
      {
         get; internal set;
      }
      public DateTime LastWriteTime
      {
         get; internal set;
      }
      public DateTime LastWriteTimeUtc
      {
         get; internal set;
      }
      #endregion // Properties
   }
}
