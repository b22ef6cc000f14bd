/*
 * Wraps one WinForms ToolTip shared by every control that asks for a tip, with fixed timing and
 * display settings.
 */
using System.Windows.Forms;
using Ingest.Services.UI;

namespace ToolTips
{
	#region ToolTipService class
	/// <summary>main tool tip provider for ingest</summary>
	internal class ToolTipService : IToolTipProvider
	{
		/// <summary>tooltip</summary>
		private ToolTip toolTip;

		public bool Active
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Toggling this turns tips on or off for all controls at once, since they share
				// one ToolTip.
				return toolTip.Active;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				toolTip.Active = value;
			}
		}


		/// <summary>sets the tooltip for a control</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetToolTip(object e, string m)
		{
			// e must be a Control. Any other type throws InvalidCastException.
			toolTip.SetToolTip((Control)e, m);
		}

		/// <summary>Constructor method</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ToolTipService()
		{
			toolTip = new ToolTip();
			// 500 ms hover before a tip appears. ShowAlways shows tips even when the owning form
			// is not the active window.
			toolTip.InitialDelay = 500;
			toolTip.ShowAlways = true;
			toolTip.UseFading = false;
			toolTip.Active = true;
		}
	}
	#endregion ToolTipService class
}
