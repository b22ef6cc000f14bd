/*
 * Keeps three preset slots, each with an active flag, display name, file name and numeric format.
 * The constructor creates all three so that CopyTo can copy field by field into the destination's
 * existing items, which therefore must be non-null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Engine.Settings
{
    // default presets 1,2 and 3 settings
    [Serializable()]
    public class MI2DefaultPresets
    {
        public PresetItem Preset1;
		public PresetItem Preset2;
		public PresetItem Preset3;

		public MI2DefaultPresets()
		{
			Preset1 = new PresetItem();
			Preset2 = new PresetItem();
			Preset3 = new PresetItem();
		}

		public void CopyTo(MI2DefaultPresets _dest)
		{
			this.Preset1.CopyTo(_dest.Preset1);
			this.Preset2.CopyTo(_dest.Preset2);
			this.Preset3.CopyTo(_dest.Preset3);
		}

		public class PresetItem
		{
			public bool Active;
			public string DisplayName;
			public string Filename;
			public int Format;

			public void CopyTo(PresetItem _dest)
			{
				_dest.Active = this.Active;
				_dest.DisplayName = this.DisplayName;
				_dest.Filename = this.Filename;
				_dest.Format = this.Format;
			}
		}
    }
}
