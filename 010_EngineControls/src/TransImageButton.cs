/*
 * A Windows Forms control that shows one of three images, chosen by whether it is idle, pressed or
 * checked, over a transparent background. A left-button press switches to the pressed state and
 * repaints. Releasing the button flips the checked flag when the button is checkable, then settles
 * on the checked or idle state and repaints. Painting draws the image for the current state at its
 * own size, greyed when the control is disabled. Assigning any image resizes the control to match
 * it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using W=Engine.Utility;

namespace Engine.Controls
{
  public class TransImageButton:Control
  {
    //Member Fields
    private Image m_NormalImage;
    private Image m_DownImage;
    private Image m_CheckedImage;
    private bool m_IsCheckable;
    private bool m_IsChecked;
    private ButtonState m_State; //状态
    private System.ComponentModel.IContainer components;

    public Image NormalImage
    {
      set
      {
        m_NormalImage=value;
        // Each image setter resizes the control, so the last non-null image assigned decides the
        // size, and a null image leaves the size alone.
        fitToImage(m_NormalImage);
      }
      get{return m_NormalImage;}
    }
    public Image DownImage
    {
      set
      {
        m_DownImage=value;
        fitToImage(m_DownImage);
      }
      get{return m_DownImage;}
    }
    public Image CheckedImage
    {
      set
      {
        m_CheckedImage=value;
        fitToImage(m_CheckedImage);
      }
      get{return m_CheckedImage;}
    }
    public bool IsCheckable
    {
      set{m_IsCheckable=value;}
      get{return m_IsCheckable;}
    }

    private void fitToImage(Image img)
    {
      if(img!=null)
        Size=img.Size;
    }

    // 构造函数
    public TransImageButton()
    {
      // 此调用是 Windows.Forms 窗体设计器所必需的。

      SetStyle(ControlStyles.UserPaint|ControlStyles.ResizeRedraw|ControlStyles.SupportsTransparentBackColor|ControlStyles.AllPaintingInWmPaint,true);

      m_State=ButtonState.Normal;

      InitializeComponent();

      this.BackColor=Color.Transparent;
      // This default size applies only until a non-null image is assigned.
      this.Size=new Size(41,41);
    }

    //
    // 下面开始重写业务函数
    //

    // 鼠标按下
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if(e.Button==MouseButtons.Left)
      {
        // 鼠标左键按下
        m_State=ButtonState.Down;
        Invalidate();
      }

      base.OnMouseDown(e);
    }

    // 鼠标抬起
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if(e.Button==MouseButtons.Left)
      {
        // 鼠标左键离开
        if(m_IsCheckable)
          m_IsChecked=!m_IsChecked;
        // For example, a checkable button starting unchecked becomes Checked on the first release
        // and Normal on the second, while a non-checkable one always returns to Normal.
        m_State=(m_IsCheckable&&m_IsChecked)?ButtonState.Checked:ButtonState.Normal;
        Invalidate();
      }

      base.OnMouseUp(e);
    }

    // 控件绘制响应函数，实际绘制相关图形
    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);

      Image img=null;
      // 根据按钮状态选择绘制的图片
      if(m_State==ButtonState.Normal)
        img=m_NormalImage;
      else if(m_State==ButtonState.Down)
        img=m_DownImage;
      else if(m_State==ButtonState.Checked)
        img=m_CheckedImage;
      // When the current state has no image, nothing is drawn beyond the base painting, so only
      // the transparent background shows.
      if(img==null)
        return;

      if(Enabled)
        pe.Graphics.DrawImage(img,0,0,img.Width,img.Height);
      else
        ControlPaint.DrawImageDisabled(pe.Graphics,img,0,0,Color.Transparent);
    }

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region 组件设计器生成的代码
    /// <summary> 
    /// 设计器支持所需的方法 - 不要使用代码编辑器 
    /// 修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      this.components=new System.ComponentModel.Container();
    }
    #endregion

    private enum ButtonState
    {
      Normal=0,
      Down=1,
      Checked=2
    };
  }
}
