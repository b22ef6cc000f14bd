/*
 * Exposes one S3 bucket through the host's file system interface. Each path a caller passes is
 * cleaned first: a leading separator and the bucket-name prefix are removed, backslashes become
 * forward slashes, and the result is resolved under the bucket root. The client and the bucket
 * root are built lazily by initAPI on the first file or directory operation, so the connection
 * properties must be set before that call; later changes do not rebuild them. Existence checks,
 * info, move, delete and listing go through getFileInfo and getDirectoryInfo. Uploads go through a
 * transfer utility. The path helpers only rework strings and never contact the service.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Amazon;
using Amazon.S3;
using Amazon.S3.Transfer;
using Amazon.S3.IO;
using Engine.Utility.IO;

namespace AmazonS3Transfer
{
   internal class AmazonS3FileSystem : IFileSystem
   {

      #region Fields

      private object       m_SyncLock = new object();
      /// <summary>
      /// Created once by initAPI. Null means setup has not happened yet, and initAPI uses that test
      /// to return early on every later call.
      /// </summary>
      private IAmazonS3    m_S3Client;
      /// <summary>
      /// Directory view of the bucket named in BucketName at the moment initAPI ran. All file and
      /// directory lookups resolve relative to it.
      /// </summary>
      private S3DirectoryInfo m_RootBucket;

      #endregion // Fields

      #region Properties

      public string Server { get; set; }
      public string Region { get; set; }
      public string BucketName { get; set; }
      public string AccessKey { get; set; }
      public string SecretKey { get; set; }
      public AmazonS3Settings Settings { get; set; }

      public string DirectorySeperator
      {
         get { return ("/"); }
      }

      public char DirectorySeparatorChar
      {
         get { return ('/'); }
      }

      /// <summary>
      /// Alias for BucketName. Setting it after the first operation changes the bucket used in
      /// upload requests, but not m_RootBucket, which initAPI has already fixed.
      /// </summary>
      public string RootDirectory
      {
         get { return (BucketName); }
         set { BucketName = value; }
      }

      #endregion // Properties

      #region Constructor
      public AmazonS3FileSystem()
      {
         // Placeholder bucket. The factory methods in AmazonS3FileSystemType overwrite it through
         // object initializers, which run after this constructor.
         BucketName = "/";
         // SecurityProtocol is a static, process-wide setting, so creating any instance changes
         // the allowed TLS versions for every other connection in the process.
         ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
      }
      #endregion Constructor

      #region Private methods
      private void initAPI()
      {
         // One-time setup that every file and directory operation calls first. After the client
         // exists, later changes to Region, Server, keys or BucketName are not picked up here.
         if (m_S3Client != null) return;

         RegionEndpoint regionEndPoint = null;
         if (!string.IsNullOrWhiteSpace(Region))
         {
            // The region is found by exact, case-sensitive match on the SDK system name, e.g.
            // "eu-west-1". An unknown or misspelled name gives null and falls through to the
            // Server URL branch.
            regionEndPoint = RegionEndpoint.EnumerableAllRegions.FirstOrDefault(x => x.SystemName == Region);
         }

         // With no matching region, the client targets the custom service URL held in Server.
         if (regionEndPoint == null)
            m_S3Client = new AmazonS3Client(AccessKey, SecretKey, new AmazonS3Config { ServiceURL = Server }); // Here goes to also Backblaze
         else
            m_S3Client = new AmazonS3Client(AccessKey, SecretKey, regionEndPoint);

         m_RootBucket = new S3DirectoryInfo(m_S3Client, BucketName);
      }
      #endregion // Private methods

      #region IFileSystem impl
      public bool FileExists(string filePath)
      {
         initAPI();

         return (getFileInfo(filePath).Exists);
      }
      public IFileInfo GetFileInfo(string filePath)
      {
         initAPI();
         
         var info = getFileInfo(filePath);
         // Copies the SDK info into a plain MtsS3FileInfo so callers see only the host interface.
         // The values are a snapshot taken at this call.
         return new MtsS3FileInfo
         {
            Name = info.Name,
            DirectoryName = info.DirectoryName,
            Extension = info.Extension,
            Length = info.Length,
            Exists = info.Exists
         };
      }
      public void CreateFile(string filePath)
      {
         initAPI();
      }
      public void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Engine.Function<bool> cancelCheck)
      {
         initAPI();

         // The utility wraps the shared client and is disposed in the finally block whether or not
         // the upload throws.
         var fileTransferUtility = new TransferUtility(m_S3Client);
         TransferUtilityUploadRequest uploadRequest = null;

         try
         {
            // This uploads: srcPath is a local file read through FilePath, because the stream
            // argument is null. destPath becomes the object key inside BucketName.
            uploadRequest = createUploadRequest(srcPath, null, destPath);
            fileTransferUtility.Upload(uploadRequest);
         }
         finally
         {
            fileTransferUtility.Dispose();
         }
      }
      public void MoveFile(string srcPath, string destPath)
      {
         initAPI();

         var srcFileInfo = getFileInfo(srcPath);
         var destFileInfo = getFileInfo(destPath);

         // Both ends are resolved under the same bucket root, so this moves an object from one key
         // to another within the bucket.
         srcFileInfo.MoveTo(destFileInfo);
      }
      public void RenameFile(string sourceFileName, string destFileName)
      {
         MoveFile(sourceFileName, destFileName);
      }
      public void DeleteFile(string filePath)
      {
         initAPI();

         var info = getFileInfo(filePath);
         // A missing object throws rather than being ignored, so a second delete of the same path
         // raises FileNotFoundException.
         if (!info.Exists) throw new FileNotFoundException(string.Format("The file '{0}' not found.", filePath));

         info.Delete();
      }
      private S3FileInfo getFileInfo(string filePath)
      {
         // Example with BucketName "media": "\\media\\clips\\a.mp4" becomes "clips/a.mp4", a key
         // relative to m_RootBucket.
         var correctedPath = winToS3Slashes(removeBucketName(filePath));
         return (m_RootBucket.GetFile(correctedPath));
      }
      private TransferUtilityUploadRequest createUploadRequest(string sourceFilePath, Stream sourceStream, string targetFilePath)
      {
         return new TransferUtilityUploadRequest
         {
            InputStream = sourceStream,
            FilePath = sourceFilePath,
            BucketName = BucketName,
            Key = winToS3Slashes(removeBucketName(targetFilePath))
         };
      }
      private TransferUtilityDownloadRequest createDownloadRequest(string sourceFilePath, string localFilePath)
      {
         return new TransferUtilityDownloadRequest
         {
            BucketName = BucketName,
            FilePath = localFilePath,
            Key = winToS3Slashes(removeBucketName(sourceFilePath))
         };
      }
      private string winToS3Slashes(string path)
      {
         return (path.Replace('\\', '/'));
      }
      private string s3ToWinSlashes(string path)
      {
         return (path.Replace('/', '\\'));
      }
      /// <summary>
      /// Three steps: strip one leading separator, strip the bucket name, strip the separator that
      /// followed it. Trace with bucket "media": "\\media\\clips\\a.mp4" becomes
      /// "media\\clips\\a.mp4", then "\\clips\\a.mp4", then "clips\\a.mp4".
      /// </summary>
      private string removeBucketName(string path)
      {
         if (path.StartsWith("\\") || path.StartsWith("/"))
            path = path.Remove(0, 1);

         // A separator or the end of the string must follow the prefix, so with bucket "media" the
         // path "mediafiles/x" keeps its name. The comparison uses the lower-cased bucket name, so
         // it matches only a lower-case prefix in the path. The index check is reached only when
         // the path is longer than the name.
         if (path.StartsWith(BucketName.ToLowerInvariant()) && (path.Length == BucketName.Length || path[BucketName.Length] == '\\' || path[BucketName.Length] == '/')) // This is caused by 'Multimedia Transfer Suite', do not know why.
            path = path.Remove(0, BucketName.Length);

         // A path equal to the bucket name ends up empty here, which means the bucket root.
         if (path.StartsWith("\\") || path.StartsWith("/"))
           path = path.Remove(0, 1);

         return (path);
      }

      #endregion // IFileSystem impl

      #region IDirectoryProvider impl
      public bool DirectoryExists(string dirPath)
      {
         initAPI();

         return (getDirectoryInfo(dirPath).Exists);
      }
      public IDirectoryInfo GetDirectoryInfo(string dirPath)
      {
         initAPI();

         var info = getDirectoryInfo(dirPath);
         return new MtsS3DirectoryInfo
         {
            Exists = info.Exists,
            Name = info.Name,
            LastWriteTime = info.LastWriteTime,
            LastWriteTimeUtc = info.LastWriteTimeUtc
         };
      }
      public void CreateDirectory(string dirPath)
      {
         initAPI();

         dirPath = winToS3Slashes(removeBucketName(dirPath));
         // The relative path is created under the bucket root. For example, "media\\clips" with
         // bucket "media" creates "clips".
         m_RootBucket.CreateSubdirectory(dirPath);
      }
      public void DeleteDirectory(string dirPath)
      {
         initAPI();

         var dirInfo = getDirectoryInfo(dirPath);
         if (!dirInfo.Exists) throw new DirectoryNotFoundException(string.Format("The directory '{0}' not found.", dirPath));

         // The true argument deletes recursively, so every object under the prefix is removed, not
         // just an empty directory.
         dirInfo.Delete(true);
      }
      public string[] GetFiles(string dirPath)
      {
         initAPI();

         // Only bare file names are returned, not keys or full paths. Callers must combine them
         // with dirPath themselves.
         return (getDirectoryInfo(dirPath).GetFiles().Select(_subFile => _subFile.Name).ToArray());
      }
      public string[] GetFiles(string dirPath, string searchPattern)
      {
         initAPI();

         return (getDirectoryInfo(dirPath).GetFiles(searchPattern).Select(_subFile => _subFile.Name).ToArray());
      }
      public string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption)
      {
         initAPI();

         // With SearchOption.AllDirectories, files under nested prefixes are included, still as
         // bare names.
         return (getDirectoryInfo(dirPath).GetFiles(searchPattern, searchOption).Select(_subFile => _subFile.Name).ToArray());
      }
      private S3DirectoryInfo getDirectoryInfo(string dirPath)
      {
         var correctedPath = winToS3Slashes(removeBucketName(dirPath));
         return (m_RootBucket.GetDirectory(correctedPath));
      }
      #endregion // IDirectoryProvider impl

      #region IPathProvider impl
      /// <summary>
      /// Both inputs are normalized to forward slashes first, and only path1's trailing slashes are
      /// trimmed. For example, Combine("a\\b\\", "c.mp4") gives "a/b/c.mp4".
      /// </summary>
      public string Combine(string path1, string path2)
      {
         path1 = path1.Replace('\\', '/');
         path2 = path2.Replace('\\', '/');

         // An empty side returns the other side unchanged apart from the slash normalization.
         if (string.IsNullOrEmpty(path2)) return path1;
         if (string.IsNullOrEmpty(path1)) return path2;

         return (string.Format("{0}/{1}", path1.TrimEnd('/'), path2));
      }
      public string Combine(params string[] paths)
      {
         // paths must hold at least one element. Each further element is folded in, left to right,
         // with the two-argument Combine.
         var path = paths[0];
         for (int i = 1; i < paths.Length; i++)
         {
            path = Combine(path, paths[i]);
         }
         return (path);
      }
      public string GetDirectoryName(string filePath)
      {
         // Path.GetDirectoryName applies local Windows rules and returns backslashes, which are
         // converted back. For example, "clips/a.mp4" gives "clips".
         return (Path.GetDirectoryName(filePath).Replace("\\", "/"));
      }
      public string GetFileName(string filePath)
      {
         return (Path.GetFileName(filePath));
      }
      public string GetFileNameWithoutExtension(string filePath)
      {
         return (Path.GetFileNameWithoutExtension(filePath));
      }
      public string GetExtension(string filePath)
      {
         return (Path.GetExtension(filePath));
      }
      public string Fix(string pathOrUri)
      {
         pathOrUri = pathOrUri.Replace("\\", "/");
         if ( !pathOrUri.Contains("://") )
            pathOrUri = pathOrUri.Replace(":/", "://");

         return (pathOrUri);
      }
      public string FixEndString(string pathOrUri)
      {
         // Appends a slash only when one is missing: "a" gives "a/", while "a/" is returned
         // unchanged.
         if (pathOrUri.EndsWith("/") ) return (pathOrUri);
         return (pathOrUri + "/");
      }
      #endregion // IPathProvider impl

   }
}
