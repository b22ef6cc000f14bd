/*
 * Provides a bindable menu entry whose setters raise PropertyChanged, so bound views follow
 * changes. Child items live in a private list exposed through a read-only wrapper, and only group
 * items accept children. An attached operation is observed: its Text, IsEnabled and Icon changes
 * are copied onto the item, and a Status change is re-announced as an Operation change.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using IM=Elnenor.Ingest.Operations;

namespace Ingest.Services.UI
{
	public class ObmenoMenuItem : IMenuItem, System.ComponentModel.INotifyPropertyChanged
	{
		private List<IMenuItem> m_Items;

		#region Constructors

		public ObmenoMenuItem()
		{
			m_Items = new List<IMenuItem>();
			// SubItems wraps m_Items instead of copying it, so AddItem and RemoveItem changes show
			// through without replacing the collection.
			SubItems = m_Items.AsReadOnly();
		}

		/// <summary>
		/// Chaining to this() creates the child list first. The operation goes through the
		/// Operation setter, so a null operation leaves the item unsubscribed.
		/// </summary>
		public ObmenoMenuItem(string id, string text, bool isGroup, string operationName, IM.IOperation operation = null, object icon = null, 
			bool isChecked = false, bool isEnebled = true, bool isVisible = true)
			:this()
		{
			Id = id;
			Text = text;
			IsGroup = isGroup;
			OperationName = operationName;
			Operation = operation;
			Icon = icon;
			IsChecked = isChecked;
			IsEnabled = isEnebled;
			IsVisible = isVisible;
		}
		#endregion //Constructors

		public void AddItem(IMenuItem item)
		{
			// Non-group items silently ignore added children.
			if (IsGroup)
			{
				m_Items.Add(item);
				RaisePropertyChanged("SubItems");
			}
		}

		public void RemoveItem(IMenuItem item)
		{
			// Removing an item that is not present raises no notification.
			if (IsGroup && m_Items.Contains(item))
			{
				m_Items.Remove(item);
				RaisePropertyChanged("SubItems");
			}
		}

		#region INotifyPropertyChanged

		protected void RaisePropertyChanged(string proName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(proName));
		}

		protected void OnOperationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Text")
				Text = m_Operation.Text;
			else if (e.PropertyName == "IsEnabled")
				IsEnabled = m_Operation.IsEnabled;
			else if (e.PropertyName == "Icon")
				Icon = m_Operation.Icon;
			else if (e.PropertyName == "Status")
				RaisePropertyChanged("Operation");
		}
		#endregion

		#region IMenuItem

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public string Id { get; protected set; }

		private string m_Text;
		public string Text
		{
			get { return m_Text; }
			// Text, ToolTipText and Icon notify on every assignment, even of an unchanged value,
			// whereas the bool properties notify only on change.
			set
			{
				m_Text = value;
				RaisePropertyChanged("Text");
			}
		}
		private string m_ToolTipText;
		public string ToolTipText
		{
			get { return m_ToolTipText; }
			set
			{
				m_ToolTipText = value;
				RaisePropertyChanged("ToolTipText");
			}
		}

		private object m_Icon;
		public object Icon
		{
			get { return m_Icon; }
			set
			{
				m_Icon = value;
				RaisePropertyChanged("Icon");
			}
		}

		private bool m_IsChecked = false;
		public bool IsChecked
		{
			get { return m_IsChecked; }
			set
			{
				if (value != m_IsChecked)
				{
					m_IsChecked = value;
					RaisePropertyChanged("IsChecked");
				}
			}
		}

		/// <summary>
		/// The parameterless constructor leaves this and IsVisible false, so such items start
		/// disabled and hidden.
		/// </summary>
		private bool m_IsEnabled;
		public bool IsEnabled
		{
			get { return m_IsEnabled; }
			set
			{
				if (value != m_IsEnabled)
				{
					m_IsEnabled = value;
					RaisePropertyChanged("IsEnabled");
				}
			}
		}

		private bool m_IsVisible;
		public bool IsVisible
		{
			get { return m_IsVisible; }
			set
			{
				if (value != m_IsVisible)
				{
					m_IsVisible = value;
					RaisePropertyChanged("IsVisible");
				}
			}
		}

		public bool IsGroup { get; protected set; }

		public string OperationName { get; protected set; }

		private IM.IOperation m_Operation;
		public IM.IOperation Operation
		{
			get { return m_Operation; }
			protected set
			{
				// A second non-null assignment is ignored, so the item never subscribes twice or
				// switches operations. The handler is never detached.
				if (m_Operation == null && null != value) //this could be set only once
				{
					m_Operation = value;
					m_Operation.PropertyChanged += OnOperationPropertyChanged;
					RaisePropertyChanged("Operation");
				}
			}
		}

		public IList<IMenuItem> SubItems { get; private set; }

		#endregion //IMenuItem
	}
}
