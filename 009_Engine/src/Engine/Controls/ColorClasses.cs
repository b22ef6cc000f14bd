/*
 * Converts colors between System.Drawing.Color and two other models. YUV is held as three bytes
 * and converted with fixed-point integer formulas. HSL is held as clamped floats and turned into
 * RGB by building two bound values and three hue-shifted ramps. Conversions into either model are
 * static FromRGB factories and conversions back are read-only RGB properties, so each object is a
 * small value holder that can round-trip through Color.
 */
using System;
using System.Drawing;

namespace Engine.Controls {
	#region YUV

	/// <summary>YUV color space
	/// </summary>
	public class YUV {
		public byte Y;

		public byte U;

		public byte V;


		public YUV( byte Y, byte U, byte V ) {
			this.Y = Y;
			this.U = U;
			this.V = V;
		}


		/// <summary>
		/// Create YUV from RGB.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		public static YUV FromRGB( Color c ) {
			// Fixed-point BT.601 weights scaled by 256: adding 128 rounds before the shift, and
			// the +16/+128 offsets give studio-range values; e.g. white (255,255,255) gives Y =
			// ((220*255+128)>>8)+16 = 235 and U = V = 128.
			byte Y = (byte) ( ( ( 66 * c.R + 129 * c.G + 25 * c.B + 128 ) >> 8 ) + 16 );
			byte U = (byte) ( ( ( -38 * c.R - 74 * c.G + 112 * c.B + 128 ) >> 8 ) + 128 );
			byte V = (byte) ( ( ( 112 * c.R - 94 * c.G - 18 * c.B + 128 ) >> 8 ) + 128 );

			return new YUV( Y, U, V );
		}


		public Color RGB {
			get {
				// Removes the offsets added by FromRGB before applying the inverse weights;
				// results can leave 0..255 for out-of-range inputs, so each channel is clamped,
				// e.g. Y=235, U=V=128 gives (298*219+128)>>8 = 255 for all three.
				int c = Y - 16;
				int d = U - 128;
				int e = V - 128;

				byte R = (byte) Math.Max( Math.Min( ( 298 * c + 409 * e + 128 ) >> 8, 255 ), 0 );
				byte G = (byte) Math.Max( Math.Min( ( 298 * c - 100 * d - 208 * e + 128 ) >> 8, 255 ), 0 );
				byte B = (byte) Math.Max( Math.Min( ( 298 * c + 516 * d + 128 ) >> 8, 255 ), 0 );

				return Color.FromArgb( R, G, B );
			}
		}
	} // end of class YUV

	#endregion



	#region HSL

	/// <summary>HSL color space
	/// </summary>
	public class HSL {
		private float h;
		private float s;
		private float l;

		public float Hue {
			get { return h; }
			// Abs is taken before the modulo, so -30 is stored as 30 and 360 as 0; the stored hue
			// stays in [0, 360).
			set { h = (float) ( Math.Abs( value ) % 360 ); }
		}

		public float Saturation {
			get { return s; }
			// Out-of-range values are clamped into 0..1, not rejected; the same holds for
			// Luminance.
			set { s = (float) Math.Max( Math.Min( 1.0, value ), 0.0 ); }
		}

		public float Luminance {
			get { return l; }
			set { l = (float) Math.Max( Math.Min( 1.0, value ), 0.0 ); }
		}


		private HSL() {
		}

		public HSL( float hue, float saturation, float luminance ) {
			Hue = hue;
			Saturation = saturation;
			Luminance = luminance;
		}


		public Color RGB {
			get {
				double r, g, b;
				double hue = h / 360.0;

				// Zero luminance is black whatever the saturation; zero saturation gives a gray
				// equal to the luminance.
				if ( l == 0 ) {
					double gray = 0;

					r = gray;
					g = gray;
					b = gray;
				}
				else if ( s == 0 ) {
					double gray = l;

					r = gray;
					g = gray;
					b = gray;
				}
				else {
					double t1;

					// t1 is the upper bound of the channel values and t2 the lower; the split at
					// 0.5 keeps t1 within 1, e.g. h=0, s=1, l=0.5 gives t1=1, t2=0.
					if ( l <= 0.5 ) {
						t1 = l * ( 1.0 + s );
					}
					else {
						t1 = l + s - l * s;
					}

					double t2 = 2.0 * l - t1;
					// Red, green and blue sample the hue a third of the circle apart, then each
					// picks a ramp-up, plateau, ramp-down or floor segment; for the example above
					// red is 1/3 (plateau, 1), green 0 (ramp start, 0), blue wraps to 2/3 (floor,
					// 0), giving pure red.
					double[] color = new double[3] { hue + 1.0 / 3.0, hue, hue - 1.0 / 3.0 };
					double[] temp = new double[3];

					for ( int i = 0; i < 3; i++ ) {
						if ( color[i] < 0 )
							color[i]++;
						if ( color[i] > 1 )
							color[i]--;

						if ( 6 * color[i] < 1 ) {
							temp[i] = t2 + ( t1 - t2 ) * color[i] * 6;
						}
						else if ( 2 * color[i] < 1 ) {
							temp[i] = t1;
						}
						else if ( 3 * color[i] < 2 ) {
							temp[i] = t2 + ( t1 - t2 ) * ( 2.0 / 3.0 - color[i] ) * 6;
						}
						else {
							temp[i] = t2;
						}
					}

					r = temp[0];
					g = temp[1];
					b = temp[2];
				}

				// Channels are truncated, not rounded, when scaled to 0..255.
				return Color.FromArgb( (int) ( 255 * r ), (int) ( 255 * g ), (int) ( 255 * b ) );
			}
		}


		private static byte toRGB( float rm1, float rm2, float rh ) {
			if ( rh > 360.0f ) {
				rh -= 360;
			}
			else if ( rh < 0.0f ) {
				rh += 360;
			}

			if ( rh < 60.0f ) {
				rm1 = rm1 + ( rm2 - rm1 ) * rh / 60;
			}
			else if ( rh < 180.0f ) {
				rm1 = rm2;
			}
			else if ( rh < 240.0f ) {
				rm1 = rm1 + ( rm2 - rm1 ) * ( 240 - rh ) / 60;
			}

			return (byte) ( rm1 * 255 );
		}


		public static HSL FromRGB( byte red, byte green, byte blue ) {
			return FromRGB( Color.FromArgb( red, green, blue ) );
		}


		public static HSL FromRGB( Color c ) {
			// GetHue returns degrees and GetSaturation and GetBrightness return HSL values in
			// 0..1, matching the ranges the setters enforce.
			float H = c.GetHue( );
			float S = c.GetSaturation( );
			float L = c.GetBrightness( );
			return new HSL( H, S, L );
		}
	} // end of class HSL

	#endregion
}
