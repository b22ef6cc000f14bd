// Stand-in for SkinSoft.VisualStyler, a commercial skinning component that is not served. It keeps
// its settings and the skin file's path; it draws nothing, so forms keep the system look.
using System.ComponentModel;
using System.Windows.Forms;

namespace SkinSoft.VisualStyler.Licensing
{
    public class VisualStylerLicense
    {
    }
}

namespace SkinSoft.VisualStyler
{
    public class VisualStyler : Component, ISupportInitialize
    {
        public VisualStyler(IContainer container)
        {
            container.Add(this);
        }

        public bool HookSystemDrawing { get; set; }

        public bool HookVisualStyles { get; set; }

        public bool ShowFocusCues { get; set; }

        public Form HostForm { get; set; }

        public Licensing.VisualStylerLicense License { get; set; }

        public string VisualStyleFile { get; private set; }

        public void LoadVisualStyle(string fileName)
        {
            VisualStyleFile = fileName;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
