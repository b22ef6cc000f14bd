/*
 * A user control whose only child is one button placed in InitializeComponent.
 */
using Elnenor.Forms.Controls;

namespace Engine.Controls
{
	public partial class MediaPlayerControlBar : MtsUserControl
	{
		public MediaPlayerControlBar()
		{
			InitializeComponent();
		}
	}
}
