/*
 * Enumerations of aspect ratio options, including the original ratio, and size modes such as fit,
 * half, double and fill.
 */
using System;
using System.Windows.Forms;

namespace SyvoRix.Forms.Preview
{
	public enum MtsAspectRatioType
	{
		Aspect_Original,
		Aspect_1_1,
		Aspect_4_3,
		Aspect_16_9
	}

	public enum VSize
	{
		Fit,
		Normal,
		Half,
		Double,
		Fill
	}
}
