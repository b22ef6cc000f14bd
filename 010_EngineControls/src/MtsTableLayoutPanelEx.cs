/*
 * A table layout panel that reruns AdjustChilds on every size change. Layout-panel children fill
 * their cells. For each Panel child, stretchChilds goes one level deeper and widens that panel's
 * non-panel children to its width. Controls nested further down are left alone.
 */
using System;
using System.Windows.Forms;

namespace Engine.Controls
{
	public class MtsTableLayoutPanelEx : Elnenor.Forms.Controls.MtsTableLayoutPanel
	{
		public MtsTableLayoutPanelEx()
		{
			// Hooked once in the constructor; callers may also run AdjustChilds directly.
			SizeChanged += new EventHandler(MtsTableLayoutPanel_SizeChanged);
		}



		private void MtsTableLayoutPanel_SizeChanged(object sender, EventArgs e)
		{
			AdjustChilds();
		}

		public void AdjustChilds()
		{
			for (int i = 0; i < Controls.Count; i++)
			{
				Control loChild = Controls[i];
				if (loChild is Panel)
				{
					if (loChild is TableLayoutPanel || loChild is FlowLayoutPanel || loChild is GroupBox)
					{
						((Panel)loChild).AutoSize = false;
						loChild.Dock = DockStyle.Fill;
					}
				}

				if (loChild is Panel)
					stretchChilds(loChild);

			}
		}

		private void stretchChilds(Control ctrlParent)
		{
			for (int i = 0; i < ctrlParent.Controls.Count; i++)
			{
				Control loChild = ctrlParent.Controls[i];
				if (loChild is Panel)
				{
					if (loChild is TableLayoutPanel || loChild is FlowLayoutPanel || loChild is GroupBox)
					{
						loChild.Dock = DockStyle.Fill;
					}
				}
				else
				{
                    // Labels keep AutoSize; ComboBox, Button and TextBox lose it so the width set
                    // below holds.
                    if (!(loChild is Label))
                    {
                        if (loChild is ComboBox)
                        {
                            ((ComboBox)loChild).AutoSize = false;
                        }
                        else if (loChild is Button)
                        {
                            ((Button)loChild).AutoSize = false;
                        }
                        else if (loChild is TextBox)
                        {
                            ((TextBox)loChild).AutoSize = false;
                        }

                    }
					// Every non-panel child, labels included, takes the parent's full width with
					// no margin subtracted.
					loChild.Width = ctrlParent.Width;
				}

			}
		}


	}
}
