using Engine.Utility;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using Engine.Extensibility;

namespace Elnenor.Ingest.Operations
{
  /// <summary>An base class for OBMENO plugin operation.</summary>
  public class ObmenoOperation : IOperation, INotifyPropertyChanged
  {
    /// <summary>Occurs when a property is changed.</summary>
    public event PropertyChangedEventHandler PropertyChanged;

    private IPluginHost _host;
    /// <summary>Gets the host object.</summary>
    protected IPluginHost PluginHost
    {
      get { return _host; }
      private set { _host = value; }
    }


    private int _action;
    /// <summary>Gets the action.</summary>
    public int ActionID
    {
      // ActionID and Name raise no change notification when set.
      get { return _action; }
      protected set { _action = value; }
    }

    private string _name;
    /// <summary>Gets the name of this operation.</summary>
    public string Name
    {
      get { return _name; }
      protected set { _name = value; }
    }


    private string m_Text;
    /// <summary>Gets or sets the caption of this operation.</summary>
    public string Text
    {
      get
      {
        return m_Text;
      }
      set
      {
        m_Text = value;
        RaisePropertyChanged(nameof(Text));
      }
    }


    private string m_Description;
    /// <summary>Gets or sets the description of this operation.</summary>
    public string Description
    {
      get
      {
        return m_Description;
      }
      set
      {
        m_Description = value;
        RaisePropertyChanged(nameof(Description));
      }
    }


    private bool m_IsEnabled;
    /// <summary>Indicates whether the operation is enabled or disabled.</summary>
    public bool IsEnabled
    {
      get
      {
        return m_IsEnabled;
      }
      protected set
      {
        // The event is raised even when the value is unchanged.
        m_IsEnabled = value;
        RaisePropertyChanged(nameof(IsEnabled));
      }
    }


    private object m_Icon;
    /// <summary>Represents graphic that appears on button.</summary>
    public object Icon
    {
      get
      {
        return m_Icon;
      }
      set
      {
        m_Icon = value;
        RaisePropertyChanged(nameof(Icon));
      }
    }


    private IList<int> m_Hotkeys;
    /// <summary>Hotkeys for the operation.</summary>
    public IList<int> Hotkeys
    {
      get
      {
        return m_Hotkeys;
      }
      set
      {
        m_Hotkeys = value;
        // Only assigning a new list raises the notification. Adding or removing items in the
        // current list tells no bound view.
        RaisePropertyChanged(nameof(Hotkeys));
      }
    }


    /// <summary>Constructor</summary>
    public ObmenoOperation()
    {
      // Hotkeys start as an empty list rather than null, though the setter still accepts null.
      m_Hotkeys = new List<int>();
      // -1 is the action id until a subclass assigns one.
      ActionID = -1;
    }


    /// <summary>Constructor</summary>
    public ObmenoOperation(IPluginHost host)
      : this()
    {
        // this() runs first, so the defaults above hold for hosted operations too.
        PluginHost = host;
    }


    /// <summary>Executes this operation. (virtual)</summary>
    public virtual void Run()
    {
    }


    /// <summary>Execute plugin with requested context. (virtual)</summary>
    public virtual void Run(Dictionary<string, object> context)
    {
      // The context overload forwards to Run() and ignores the context, so a subclass that
      // overrides only Run() still works when called with a context.
      Run();
    }


    /// <summary>Change the object and raise the event.</summary>
    /// <param name="propName">Property name that changes.</param>
    protected void RaisePropertyChanged(string propName)
    {
      // PropertyChanged is null while no handler is attached, so the check keeps a change with no
      // bound views from throwing.
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propName));
      }
    }
  }
}
