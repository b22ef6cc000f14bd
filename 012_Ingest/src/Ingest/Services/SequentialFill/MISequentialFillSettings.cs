/*
 * Holds the settings for filling drives one after another, which XML serialization reads and
 * writes: an on/off flag, whether the free-space check is a percentage, a minimum free value and a
 * list of drives. Each DriveItem keeps its letter and position (Order) in XML, while its capacity
 * and free-space figures are filled at run time by Refresh through DriveInfo. CopyTo and Clone
 * give copies whose drives are separate objects. IsSame compares two settings after sorting both
 * drive lists by Order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Ingest.Services.SequentialFill
{
    public class MISequentialFillSettings
    {
        #region public properties

        [XmlAttribute]
        public bool Enabled;

        [XmlAttribute]
        public bool IsCheckPercentage;

        [XmlAttribute]
        public int MinFreeSpace;

        [XmlArray]
        [XmlArrayItem("Drive")]
        public List<DriveItem> Drives;

        #endregion

        #region constructor

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public MISequentialFillSettings()
        {
            Enabled = false;
            IsCheckPercentage = false;
            MinFreeSpace = 500;
            Drives = new List<DriveItem>();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Reuses dest's existing list when it has one, clearing it first, so anything already
        /// holding dest.Drives sees the new items. Each drive is cloned, so later edits to a copied
        /// drive don't reach the source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void CopyTo(MISequentialFillSettings dest)
        {
            dest.Enabled = Enabled;
            dest.IsCheckPercentage = IsCheckPercentage;
            dest.MinFreeSpace = MinFreeSpace;
            if (dest.Drives == null)
            {
                dest.Drives = new List<DriveItem>(Drives.Count);
            }
            else
            {
                dest.Drives.Clear();
            }
            for (int n = 0; n < Drives.Count; n++)
            {
                dest.Drives.Add(Drives[n].Clone());
            }
        }

        /// <summary>
        /// The new instance's default list is cleared by CopyTo and then filled, so the result's
        /// drives match this one's in number and order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public MISequentialFillSettings Clone()
        {
            MISequentialFillSettings retVal = new MISequentialFillSettings();
            this.CopyTo(retVal);
            return retVal;
        }

        /// <summary>
        /// Returns false early when the flags, the minimum or the drive counts differ. Both lists
        /// are then sorted in place by Order, so calling this reorders the Drives of this object
        /// and of the argument. Drives are compared by position and letter only. For example, [D:
        /// order 2, C: order 1] and [C: order 5, D: order 9] both sort to C then D, so they count
        /// as the same.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public Boolean IsSame(MISequentialFillSettings sett)
        {
            if (this.Enabled != sett.Enabled || this.IsCheckPercentage != sett.IsCheckPercentage || this.MinFreeSpace != sett.MinFreeSpace || this.Drives.Count != sett.Drives.Count)
            {
                return false;
            }
            else if (this.Drives.Count > 0)
            {
                if (this.Drives.Count > 1)
                {
                    this.Drives.Sort();
                    sett.Drives.Sort();
                }
                for (int j = 0; j < this.Drives.Count; j++)
                {
                    if (!this.Drives[j].Equals(sett.Drives[j]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region class DriveItem

        /// <summary>
        /// Only DriveLetter and Order are written to XML. The other fields are run-time figures
        /// that Refresh fills in.
        /// </summary>
        public class DriveItem : IComparable
        {
            public const Int32 BytesPerMB = 1024 * 1024;

            [XmlAttribute]
            public String DriveLetter;

            [XmlAttribute]
            public Int32 Order;

            [XmlIgnore]
            public Boolean IsSystem;

            [XmlIgnore]
            public Int32 CapacityMB;

            [XmlIgnore]
            public Int32 FreeSizeMB;

            [XmlIgnore]
            public Int32 FreePercentage;

            [XmlIgnore]
            public Boolean IsFull;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public DriveItem()
            {

            }

            /// <summary>
            /// Reads the drive's sizes at once, so a drive made this way has current figures.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public DriveItem(String letter)
            {
                DriveLetter = letter;
                this.Refresh();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void Refresh()
            {
                // The root of the system directory is its drive, named as the drive list names
                // drives ("C:\", or "/" where the system directory is empty, as under Mono) and
                // compared without regard to case.
                String sysDrive = Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
                if (String.Compare(this.DriveLetter, sysDrive, true) == 0)
                {
                    IsSystem = true;
                }
                try
                {
                    DriveInfo drive = new DriveInfo(this.DriveLetter);
                    // A drive that isn't ready reports zero capacity and zero free space.
                    if (!drive.IsReady)
                    {
                        CapacityMB = 0;    // no disk in DVD drive drive
                        FreeSizeMB = 0;
                        FreePercentage = 0;
                    }
                    else
                    {
                        // Integer division rounds down to whole megabytes; 1,610,612,736 bytes
                        // gives 1536.
                        CapacityMB = (Int32)(drive.TotalSize / BytesPerMB);
                        FreeSizeMB = (Int32)(drive.AvailableFreeSpace / BytesPerMB);
                        // The cast drops the fraction after rounding to four places, so 249 MB
                        // free of 1000 MB gives 24.9, stored as 24.
                        FreePercentage = (Int32)(Math.Round(((double)FreeSizeMB / CapacityMB) * 100, 4));
                    }
                }
                catch
                {
                    // Any exception from DriveInfo, such as one for an unusable drive letter,
                    // leaves the same zeros as a drive that isn't ready.
                    CapacityMB = 0;    // no disk in DVD drive drive
                    FreeSizeMB = 0;
                    FreePercentage = 0;
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public DriveItem Clone()
            {
                // Copies every field, including the run-time sizes and IsSystem.
                return (DriveItem)this.MemberwiseClone();
            }

            /// <summary>
            /// Equality ignores case and all fields but the letter, so "c:\" equals "C:\" whatever
            /// their Order.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return (String.Compare(((DriveItem)obj).DriveLetter, this.DriveLetter, true) == 0);
            }

            /// <summary>
            /// Sorts by ascending Order: 3 - 5 = -2 puts the drive with Order 3 first.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public int CompareTo(object obj)
            {
                DriveItem destItem = (DriveItem)obj;
                return this.Order - destItem.Order;
            }
        }
        #endregion
    }
}
