/*
 * Plain data holder for one drawn timecode segment: text, bounds, colors, off and selected flags,
 * value limit.
 */
using System;
using System.Drawing;

namespace Engine.Controls.TimeCodeInput
{
	public class Digit
	{
		public int Index;
		public bool Off;
		public bool Selected;
		public Color OffColor;
		public Rectangle Bounds;
		public Color ForeColor;
		public string Text;
		public int Max;
	}
}
