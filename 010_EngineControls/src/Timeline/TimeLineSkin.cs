/*
 * Groups the colors a timeline draws with. Prepare fills the light and dark header, band and
 * band-item shades from their base colors, so callers set the base colors first and then call
 * Prepare.
 */
using System.Drawing;

namespace Engine.Controls.Timeline
{
  class TimeLineSkin
  {
    public Color BackColor;

    public Color HeaderBackBase, HeaderBackLigth, HeaderBackDark;
    public Color HeaderText;

    public Color BandBackBase, BandBackLight, BandBackDark;
    public Color BandTopLine, BandBottomLine;

    public Color BandItemBackBase, BandItemBackLight, BandItemBackDark;
    public Color BandItemText;
    public Color BandItemSelectionBorder;



    public static TimeLineSkin GetDefaultSkin()
    {

      TimeLineSkin skin = new TimeLineSkin();

      skin.HeaderBackBase = Color.FromArgb(230, 230, 230);
      skin.HeaderText = Color.FromArgb(80, 80, 80);

      skin.BandBackBase = Color.FromArgb(233, 235, 243);
      // These lines are computed here, not in Prepare, so a later Prepare call after changing
      // BandBackBase leaves them unchanged.
      skin.BandTopLine = ColorUtils.GetLightColor(skin.BandBackBase);
      skin.BandBottomLine = ColorUtils.GetDarkColor(skin.BandBackBase);

      skin.BandItemBackBase = Color.FromArgb(211, 207, 129); 
      skin.BandItemText = Color.Gray;
      skin.BandItemSelectionBorder = Color.Purple;

      // Must come after the base colors are assigned, since Prepare reads them to fill the light
      // and dark variants.
      skin.Prepare();

      return skin;
    }

    public void Prepare()
    {
      this.HeaderBackLigth = ColorUtils.GetLightColor(this.HeaderBackBase);
      this.HeaderBackDark = ColorUtils.GetDarkDarkColor(this.HeaderBackBase);

      this.BandBackLight = ColorUtils.GetLightColor(this.BandBackBase);
      this.BandBackDark = ColorUtils.GetDarkDarkColor(this.BandBackBase);

      this.BandItemBackLight = ColorUtils.GetLightColor(this.BandItemBackBase);
      this.BandItemBackDark = ColorUtils.GetDarkDarkColor(this.BandItemBackBase);
    }
    
  }
}
