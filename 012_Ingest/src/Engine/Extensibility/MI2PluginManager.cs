using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Engine.Security;
using MI2Database;
using Engine.Utility.Language;
using Ingest.Services;

namespace Engine.Extensibility {

	/// <summary>
	/// Plugin Manager class.
	/// </summary>
	public class MI2PluginManager : IPluginHost,IDisposable
	{
		private List<PluginInfo> m_Plugins;
		private ReadOnlyCollection<PluginInfo> m_roPlugins;
		private List<IPluginModule> m_Modules;
		private ReadOnlyCollection<IPluginModule> m_roModules;
		private Dictionary<String,IPlugin> m_SingletonInstances;
		private IObmenoLanguageProvider m_Language;
		private ISecurityController m_Security;
		private IReportRepository m_Reports;

		/// <summary>
		/// Gets registered plugins.
		/// </summary>
		public IList<PluginInfo> RegisteredPlugins	{ get { return m_roPlugins; } }

		/// <summary>
		/// Gets the language provider.
		/// </summary>
		public IObmenoLanguageProvider LanguageProvider	{ get { return m_Language;	 } }

		/// <summary>
		/// Gets the security controller.
		/// </summary>
		public ISecurityController Security	{ get { return m_Security;	 } }

		/// <summary>
		/// Gets loaded modules.
		/// </summary>
		public IList<IPluginModule> Modules				{ get { return m_roModules;	 } }

		/// <summary>
		/// Gets or sets service locator
		/// </summary>
		public IServiceLocator ServiceLocator { get; private set; }

		/// <summary>
		/// Plugin Manager constructor.
		/// </summary>
		public MI2PluginManager(IServiceLocator serviceLocator)
		{
			ServiceLocator = serviceLocator;

			m_Language = serviceLocator.GetService<IObmenoLanguageProvider>();
			m_Reports = serviceLocator.GetService<IReportRepository>();
			m_Security = serviceLocator.GetService<ISecurityController>();

			m_Plugins		= new List<PluginInfo>();
			m_roPlugins		= m_Plugins.AsReadOnly();
			m_Modules		= new List<IPluginModule>();
			m_roModules		= m_Modules.AsReadOnly();
			m_SingletonInstances = new Dictionary<string, IPlugin>(4);
		}

		/// <summary>
		/// Dispose method
		/// </summary>
		public void Dispose() 
		{
			// Only Single instances are disposed, because the manager keeps no reference to
			// Multi objects. Any error thrown by one plugin is swallowed so the remaining
			// plugins are still disposed.
			foreach(KeyValuePair<string,IPlugin> kvp in m_SingletonInstances)
				try {kvp.Value.Dispose();} catch{}
		}

		/// <summary>
		/// Register a plugin into the repository.
		/// </summary>
		/// <param name="plg"></param>
		/// <returns></returns>
		public bool RegisterPlugin(PluginInfo plg)
		{
			// Duplicates are not checked and the method always returns true. If two entries share
			// an identity, lookups return the first one.
			m_Plugins.Add(plg);

			return true;
		}

		/// <summary>
		/// Gets registered plugins for a given identity.
		/// </summary>
		/// <param name="identity"></param>
		/// <returns></returns>
		public PluginInfo GetPluginInfo(string identity)
		{
			for(int i=0;i<m_Plugins.Count;i++)
			{
				if( m_Plugins[i].Identity == identity )
					return m_Plugins[i];
			}
			return null;
		}

		/// <summary>
		/// Gets plugins that supports an interface.
		/// </summary>
		/// <param name="typInterface"></param>
		/// <returns></returns>
		public List<PluginInfo> GetSupportingPlugins(Type typInterface)
		{
			List<PluginInfo> lst = new List<PluginInfo>();

			for(int i=0;i<m_Plugins.Count;i++)
			{
				// This compares exact interface types only, so it depends on each PluginInfo
				// listing every interface the plugin supports in SupportedInterfaces.
				if( m_Plugins[i].SupportedInterfaces.Contains(typInterface) )
					lst.Add(m_Plugins[i]);
			}

			return lst;
		}

		/// <summary>
		/// Instances a plugin object.
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public IPlugin GetPluginInstance(PluginInfo info)
		{
			IPlugin plg = null;
			// Multi creates a new object on every call. Single creates one object per identity
			// and caches it.
			if(info.InstanceType == PluginInstanceType.Multi)
			{
				plg = (IPlugin)Activator.CreateInstance(info.PluginType);
			}
			else if(info.InstanceType == PluginInstanceType.Single)
			{
				// The lock only guards the check-then-add, so two threads cannot each create a
				// singleton for the same identity. Registration into m_Plugins and m_Modules is
				// not locked.
				lock(m_SingletonInstances)
				{
					if( m_SingletonInstances.ContainsKey(info.Identity) )
						return m_SingletonInstances[info.Identity];

					plg = (IPlugin)Activator.CreateInstance(info.PluginType);
					m_SingletonInstances.Add(info.Identity,plg);
				}
			}
			return plg;
		}

		/// <summary>
		/// Instances a plugin for a given identity.
		/// </summary>
		/// <param name="identity"></param>
		/// <returns></returns>
		public IPlugin GetPluginInstance(string identity)
		{
			PluginInfo pi = GetPluginInfo(identity);
			if( pi == null )
				return null;

			return GetPluginInstance(pi);
		}

		/// <summary>
		/// Loads all modules from a specific folder.
		/// </summary>
		/// <param name="folderPath"></param>
		public void LoadAllModules(string folderPath)
		{
			try
			{
				if( Directory.Exists(folderPath) == false )
					return;

				string[] files = Directory.GetFiles(folderPath, "*.dll");

				foreach(string path in files)
					LoadModule(path);
			}
			catch(Exception ex)
			{
				// One exception here stops the scan, but LoadModule already catches its own
				// errors. In practice this only reports directory access failures.
				m_Reports.Error("Plugin_Manager", "Error cargando módulos. " + ex.Message);
			}
		}

		/// <summary>
		/// Loads a specific module.
		/// </summary>
		/// <param name="mdl"></param>
		/// <returns></returns>
		public bool LoadModule(IPluginModule mdl)
		{
			try
			{
				// The module is added only after Initialize succeeds, so a module that fails to
				// initialise never appears in Modules.
				mdl.Initialize(this);
				m_Modules.Add(mdl);
			}
			catch(Exception ex)
			{
				m_Reports.Error("Plugin_Manager", "Error cargando módulo [" + mdl.ToString() + "]. " + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads a specific module from an assembly file (dll).
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public bool LoadModule(string filePath)
		{
			Assembly asm = null;
			try
			{
				// Assembly.LoadFile loads by exact path into its own load context. Loading the
				// same file again does not give back a single shared copy of the types.
				asm = Assembly.LoadFile(filePath);
				Type typ = findInterface(typeof(IPluginModule),asm);
				if( typ == null )
					return true;	//Assemblie without interface found.

				IPluginModule mdl = (IPluginModule)Activator.CreateInstance(typ);
				mdl.Initialize(this);
				m_Modules.Add(mdl);
			}
			catch(Exception ex)
			{
				m_Reports.Error("Plugin_Manager", "Error cargando módulo de [" + filePath + "]. " + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Find an interface in an assembly
		/// </summary>
		/// <param name="typToFind"></param>
		/// <param name="asm"></param>
		/// <returns></returns>
		private Type findInterface(Type typToFind, Assembly asm)
		{
			Type typRet = null;
			
			// Non-public types count too: a module class may be internal to its assembly.
			Type[] types = asm.GetTypes();

			foreach(Type typ in types)
			{
				// Abstract classes are not skipped, so an abstract class implementing
				// IPluginModule would be picked and then fail in Activator.CreateInstance.
				if( typ.IsClass == false ) continue;

				Type[] intfs = typ.GetInterfaces();
				if(intfs == null || intfs.Length<=0)
					continue;

				for(int i=0;i<intfs.Length;i++)
				{
					// Only the first class that implements the interface is used. An
					// assembly can contribute just one module.
					if( intfs[i] == typToFind )
					{
						typRet = typ;
						break;
					}
				}
				if(typRet != null)
					break;
			}

			return typRet;
		}

	}

}
