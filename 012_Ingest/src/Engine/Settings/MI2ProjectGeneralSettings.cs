/*
 * Has no fields, so constructing or copying it changes nothing.
 */
using System;

namespace Engine.Settings
{
    [Serializable()]
    public class MI2ProjectGeneralSettings
    {
		public MI2ProjectGeneralSettings()
		{
		}

		public void CopyTo(MI2ProjectGeneralSettings _dest)
        {
        }
    }
}
