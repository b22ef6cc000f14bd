/*
 * Has no fields, so its ICopyable CopyTo leaves the destination untouched.
 */
namespace Engine.Settings
{
    public class MI2StreamCopySettings : IFileFormatSettings, ICopyable
    {
        #region ICopyable Members

        public void CopyTo(ICopyable dest)
        {
            //Do nothing
        }

        #endregion
    }
}
