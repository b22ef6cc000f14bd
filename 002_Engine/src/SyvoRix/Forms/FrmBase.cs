/*
 * Base class for the child panels: a borderless form with a hidden, right-docked vertical tool
 * strip drawn with an etched border, a small image that ChildManager uses as the bottom tab icon,
 * and hooks for releasing references.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms;
using Engine.Encoding;

namespace SyvoRix.Forms
{
  public class FrmBase : ObmenoForm
  {
    protected IIngestEncoder m_CurrentEncoder;
    protected FrmMain m_FrmMain;
    private Image m_imgSmall;
    protected ToolStrip m_tsMain;
    protected bool m_HandleCreated;

    /// <summary>
    /// The flag turns true only after base handlers have run and turns false before them, so
    /// HandleCreated and HandleDestroyed subscribers see it as false.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      this.m_HandleCreated = true;
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      this.m_HandleCreated = false;
      base.OnHandleDestroyed(e);
    }

    /// <summary>
    /// Without a main form, the renderer and the ResizeRedraw style are not applied.
    /// </summary>
    public FrmBase()
    {
      this.InitializeComponent();
    }

    public FrmBase(FrmMain _frmMain)
    {
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.InitializeComponent();
      this.m_tsMain.Renderer = (ToolStripRenderer) new ElnenorToolStripRender();
      this.m_FrmMain = _frmMain;
    }

    /// <summary>
    /// Derived forms override this to drop more references; ChildManager.Suicide calls it for each
    /// item.
    /// </summary>
    public virtual void Suicide()
    {
      this.m_FrmMain = (FrmMain) null;
      this.m_CurrentEncoder = (IIngestEncoder) null;
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof (FrmBase));
        this.m_tsMain = new ToolStrip();
      this.SuspendLayout();
      this.m_tsMain.Dock = DockStyle.Right;
      this.m_tsMain.GripStyle = ToolStripGripStyle.Hidden;
      this.m_tsMain.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
      this.m_tsMain.Location = new Point(275, 0);
      this.m_tsMain.Name = "m_tsTop";
      this.m_tsMain.Padding = new Padding(2, 2, 0, 2);
      this.m_tsMain.RenderMode = ToolStripRenderMode.System;
      this.m_tsMain.Size = new Size(33, 260);
      this.m_tsMain.TabIndex = 0;
      this.m_tsMain.Text = "toolStrip1";
      this.m_tsMain.Visible = false;
      this.m_tsMain.Paint += new PaintEventHandler(this.paintTSMain);
      this.AutoScaleDimensions = new SizeF(7f, 14f);
      this.ClientSize = new Size(308, 260);
      this.Controls.Add((Control) this.m_tsMain);
      this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 162);
      this.ForeColor = SystemColors.WindowText;
      this.FormBorderStyle = FormBorderStyle.None;
      this.Icon = (Icon) resources.GetObject("$this.Icon");
      this.Name = nameof (FrmBase);
      this.Text = "FrmBase";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public Image ImageSmall
    {
      get
      {
        return this.m_imgSmall;
      }
      set
      {
        this.m_imgSmall = value;
      }
    }

    public virtual void Die()
    {
    }

    private void paintTSMain(object sender, PaintEventArgs e)
    {
      Control control = (Control) sender;
      ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(control.ClientRectangle.X, control.ClientRectangle.Y, control.ClientRectangle.Width, control.ClientRectangle.Height), Border3DStyle.Etched);
    }
  }
}
