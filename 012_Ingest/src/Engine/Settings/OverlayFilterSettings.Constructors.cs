namespace Engine.Settings
{
	// The constructors that OverlayFilterSettings.cs calls and XML deserialization needs: the
	// empty ones, the copies used by Clone, and the conversions from System.Drawing used by the
	// overlay settings controls.

	public abstract partial class OverlayFilterItem
	{
		protected OverlayFilterItem()
			: this("", false, 0, 0, new Color())
		{
		}

		public partial class Color
		{
			public Color(Color _color)
				: this(_color.Red, _color.Green, _color.Blue, _color.Alpha)
			{
			}

			/// <summary>
			/// _alpha is 0 (transparent) to 100 (opaque).
			/// </summary>
			public Color(System.Drawing.Color _color, uint _alpha)
				: this(_color.R, _color.G, _color.B, _alpha)
			{
			}

			public Color(System.Drawing.Color _color)
				: this(_color, 100)
			{
			}
		}

		public partial class Font
		{
			public Font()
				: this("Arial", 120, 0, false, false, 500)
			{
			}

			public Font(Font _font)
				: this(_font.FaceName, _font.FontSize, _font.CharSet, _font.Italic, _font.Underline, _font.Weight)
			{
			}

			/// <summary>
			/// FontSize is kept in tenths of a point and a bold font as weight 700, as ToSystemFont
			/// reads them.
			/// </summary>
			public Font(System.Drawing.Font _font)
				: this(_font.Name, (int)(_font.SizeInPoints * 10), _font.GdiCharSet, _font.Italic, _font.Underline, (uint)(_font.Bold ? 700 : 400))
			{
			}
		}
	}

	public partial class ImageSequenceOverlayItem
	{
		public ImageSequenceOverlayItem()
			: this("", 0, false, false, 0, 0, false, new Color(), 100, "", "", "", 0, 0, 0, 0)
		{
		}
	}

	public partial class ImageOverlayItem
	{
		public ImageOverlayItem()
			: this("", 0, false, false, 0, 0, false, new Color(), 100, "")
		{
		}

		public ImageOverlayItem(ImageOverlayItem _item)
			: this(_item.Name, _item.ID, _item.EnablePreview, _item.PreviewOnly, _item.Left, _item.Top, _item.Percentage, _item.Background, _item.Alpha, _item.ImageFile)
		{
		}
	}

	public partial class TextOverlayItem
	{
		/// <summary>
		/// The default overlay text in white on a transparent background.
		/// </summary>
		public TextOverlayItem()
			: this("", 0, false, false, 0, 0, false, 0, true, new Color(0, 0, 0, 0), new Color(255, 255, 255), new Font(), m_strDefOvrText, OverlayTextAlignment.Left, 0, false)
		{
		}

		public TextOverlayItem(TextOverlayItem _item)
			: this(_item.Name, _item.ID, _item.EnablePreview, _item.PreviewOnly, _item.Left, _item.Top, _item.Percentage, _item.MaxLength, _item.VariableLength,
				_item.Background, _item.ForeColor, _item.TextFont, _item.Content, _item.TextAlignment, _item.TimeDifference, _item.UpdateTCWithIn)
		{
		}
	}
}
