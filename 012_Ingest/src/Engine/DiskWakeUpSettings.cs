/*
 * XML-serializable disk wake-up configuration with an enable flag, a periodic wake-up flag with
 * its interval in minutes, an all-drives flag and a list of named disks. The constructor fills in
 * defaults, and CopyTo gives a destination instance the same values plus its own cloned disk list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Engine
{
    /// <summary>
    /// When serialized, the root element is named Configuration rather than the class name.
    /// </summary>
    [XmlRoot("Configuration")]
    public class DiskWakeUpSettings
	{
		private bool enabled;

		private bool wakeUpPeriodically;

		/// <summary>
		/// Starts at 30 from the constructor; the setter accepts any value without range checks.
		/// </summary>
		private int wakeUpPeriodInMinutes;

		private bool wakeUpAllDrives;

		private List<DiskItem> wakeUpDisklist;

		public bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.enabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.enabled = value;
			}
		}

		public bool WakeUpPeriodically
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.wakeUpPeriodically;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.wakeUpPeriodically = value;
			}
		}

		public int WakeUpPeriodInMinutes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.wakeUpPeriodInMinutes;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.wakeUpPeriodInMinutes = value;
			}
		}

		public bool WakeUpAllDrives
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.wakeUpAllDrives;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.wakeUpAllDrives = value;
			}
		}

		/// <summary>
		/// Each list entry is written as a Disk element carrying its name as an attribute.
		/// </summary>
		[XmlArrayItem("Disk")]
		public List<DiskItem> WakeUpDisklist
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.wakeUpDisklist;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.wakeUpDisklist = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DiskWakeUpSettings()
		{
			// XmlSerializer calls this constructor, so elements absent from the XML keep these
			// defaults.
			this.WakeUpDisklist = new List<DiskItem>();
			this.WakeUpPeriodInMinutes = 30;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyTo(DiskWakeUpSettings dest)
		{
			dest.Enabled = this.Enabled;
			dest.WakeUpPeriodically = this.WakeUpPeriodically;
			dest.WakeUpPeriodInMinutes = this.WakeUpPeriodInMinutes;
			dest.WakeUpAllDrives = this.WakeUpAllDrives;
			// Destination always gets a fresh list, so a null source list becomes empty and the
			// two instances never share one.
			dest.WakeUpDisklist = new List<DiskItem>();
			if (this.WakeUpDisklist != null)
			{
				foreach (DiskItem diskItem in this.WakeUpDisklist)
				{
					dest.WakeUpDisklist.Add(diskItem.Clone());
				}
			}
		}
	}
	public class DiskItem
	{
		private string name;

		[XmlAttribute]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DiskItem Clone()
		{
			// Shallow copy; Name is an immutable string, so the clone is independent.
			return (DiskItem)base.MemberwiseClone();
		}
	}
}
