namespace MatrixSwitchControl.Properties
{
    /// <summary>
    /// The pictures the forms of this plug-in show, which are not in the repository: blank 16x16
    /// placeholders.
    /// </summary>
    internal static class Resources
    {
        static System.Drawing.Bitmap Blank => new System.Drawing.Bitmap(16, 16);

        internal static System.Drawing.Bitmap Connect => Blank;
        internal static System.Drawing.Bitmap add => Blank;
        internal static System.Drawing.Bitmap dialog_apply => Blank;
        internal static System.Drawing.Bitmap dialog_cancel => Blank;
        internal static System.Drawing.Bitmap edit => Blank;
        internal static System.Drawing.Bitmap openfolder => Blank;
        internal static System.Drawing.Bitmap refresh => Blank;
        internal static System.Drawing.Bitmap remove => Blank;
        internal static System.Drawing.Bitmap saveHS => Blank;
    }
}
