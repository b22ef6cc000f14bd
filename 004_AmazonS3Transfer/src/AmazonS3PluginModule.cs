/*
 * Plugin entry point. When the host initializes the module, it registers the S3 file system type
 * with the host's file system factory, so the host can create S3 file systems from settings or
 * connection strings. The module exposes no plugins of its own, and its list stays empty.
 */
using Engine.Extensibility;
using Engine.Utility.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AmazonS3Transfer
{
   public class AmazonS3PluginModule : IPluginModule
   {

      #region Fields

      private IPluginHost m_Host;
      private List<PluginInfo> m_Plugins;
      private ReadOnlyCollection<PluginInfo> m_roPlugins;

      #endregion // Fields

      #region IPluginModule impl

      public string Name
      {
         get { return ("Amazon S3 Support"); }
      }

      public string Description
      {
         get { return (""); }
      }

      public IList<PluginInfo> Plugins
      {
         get { return (m_roPlugins); }
      }

      public IPluginHost PluginHost
      {
         get { return (m_Host); }
      }

      public bool Initialize(IPluginHost host)
      {
         m_Host = host;
         m_Plugins = new List<PluginInfo>();
         // The read-only wrapper reflects the underlying list. Before Initialize runs, both
         // Plugins and PluginHost return null.
         m_roPlugins = m_Plugins.AsReadOnly();

         m_Host.ServiceLocator.GetService<IFileSystemFactory>().RegisterType(new AmazonS3FileSystemType());

         return (true);
      }

      #endregion // IPluginModule impl

   }
}
