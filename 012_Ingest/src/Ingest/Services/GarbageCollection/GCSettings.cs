using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Engine.Settings;

namespace Ingest.Services.GarbageCollection
{
	/// <summary>
	/// Class to hold Garbage Collector settings
	/// </summary>
	public class GCSettings
	{
		public event EventHandler OnUpdate;
		private bool m_Enabled = false;
		/// <summary>
		/// Is automatic garbage collector in operation
		/// </summary>
		public bool Enabled { get { return m_Enabled; } set { 
			// Every assignment raises OnUpdate, even when the value has not changed.
			m_Enabled = value; if(OnUpdate != null) OnUpdate(this, null); } }

		/// <summary>
		/// Should it delate empty folders in the GC folders
		/// </summary>
		public bool DeleteEmptyFolders = false;

		public List<GCFolderItemSettings> GCFolders= new List<GCFolderItemSettings>();

		/// <summary>
		/// Should it run action when it delete folder
		/// </summary>
		public bool RunAction = false;

		private MI2Action m_Action;

		public MI2Action Action
		{
			get { return m_Action; }
			set 
			{ 
				if(value != null)
				{
					// The setter stores a field-by-field copy, so later edits to the passed object
					// do not reach these settings; Parameters is assigned as it stands.
					m_Action = new MI2Action();
					m_Action.ActionType = value.ActionType; 
					m_Action.Block		= value.Block; 
					m_Action.Parameters = value.Parameters;
					m_Action.Program	= value.Program;
					m_Action.Name		= value.Name;
				}
				else
					m_Action = null;
			}		
		}

		/// <summary>
		/// Copy this settings object into the given one
		/// </summary>
		public void CopyTo(GCSettings _dest)
		{
			// Setting Enabled through the property raises OnUpdate on the destination.
			_dest.Enabled				= Enabled;
			_dest.DeleteEmptyFolders	= DeleteEmptyFolders;
			_dest.Action				= Action;
			_dest.RunAction				= RunAction;

			// The destination list is rebuilt from new item copies, so the two objects never share
			// folder items.
			_dest.GCFolders.Clear();
			foreach(GCFolderItemSettings sett in GCFolders)
			{
				GCFolderItemSettings g = new GCFolderItemSettings();
				sett.CopyTo(g);
				_dest.GCFolders.Add(g);
			}
		}

		/// <summary>
		/// Not allow to add outher or inner folder in GC list
		/// </summary>
		/// <param name="_folder">candidate to be add to GC</param>
		/// <returns>true = can be add add, false = can not</returns>
		public bool CheckGCFolderCandicate(string _folder)
		{
			foreach (GCFolderItemSettings sett in GCFolders)
			{
				// Matching is by substring in both directions, so a folder is refused when either
				// path contains the other, e.g. "D:\Rec" against "D:\Rec\Day1".
				if(sett.Folder.Contains(_folder) || _folder.Contains(sett.Folder))
					return false;
			}

			return true;
		}

	}
}
