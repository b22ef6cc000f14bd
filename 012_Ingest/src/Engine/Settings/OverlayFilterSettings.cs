namespace Engine.Settings
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Xml.Serialization;
	using Engine.Utility;
	using Engine.Utility.Language;
	using Ingest.Services;

	/// <summary>
	/// OverlayFilter object to represent an overlay filter setting to apply thumbnails, images, variable overlays
	/// </summary>
	[XmlRoot("Filter")]
	public class OverlayFilterSettings : IFilterSetting
	{
		private string TypeName;

		/// <summary>
		/// Type of the filter
		/// </summary>
		[XmlAttribute]
		public override string Type { get => TypeName; set => TypeName = value; }

		/// <summary>
		/// List of overlay items
		/// </summary>
		[XmlArrayItem(typeof(OverlayFilterItem))]
		public List<OverlayFilterItem> OverlayItems;

		/// <summary>
		/// returns a temporary file info
		/// </summary>
		[XmlIgnore]
		public override FileInfo FileInfo
		{
			get
			{
				// Each read writes a new uniquely named XML file to the temp folder and returns
				// it, so two reads give two different files holding the state at the time of each
				// read.
				string tmpFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + "OverlayFilter.xml");
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(OverlayFilterSettings));
				// The writer is closed before the FileInfo is built so the file is fully flushed
				// when the caller opens it; an exception from Serialize leaves the writer open.
				TextWriter writer = new StreamWriter(tmpFileName);
				serializer.Serialize(writer, this);
				writer.Close();
				FileInfo tmpFileInfo = new FileInfo(tmpFileName);

				return tmpFileInfo;
			}
		}

		/// <summary>
		/// basic overlay filter Constructor
		/// </summary>
		public OverlayFilterSettings()
			: this(null)
		{
		}

		/// <summary>
		/// copy constructor that copies over all items from the _master
		/// </summary>
		/// <param name="_master"></param>
		public OverlayFilterSettings(OverlayFilterSettings _master)
		{
			// Defaults apply when no master is given; a master's TypeName and items then replace
			// them.
			this.TypeName = TrackerConstants.FILTER_TYPE_OVERLAY;
			this.OverlayItems = new List<OverlayFilterItem>(1);

			if (_master != null)
			{
				// copy TypeName
				this.TypeName = _master.TypeName;

				// deep copy of OverlayItems
				foreach (OverlayFilterItem item in _master.OverlayItems)
				{
					// Each item goes through its own Clone, so edits to the copy's items do not
					// reach the master's items.
					this.OverlayItems.Add(item.Clone());
				}
			}
		}

		/// <summary>
		/// copies the entire and complete filter to a given target filter
		/// </summary>
		/// <param name="_setting">the target filter</param>
		/// <returns>the newly created or updated target filter</returns>
		public override IFilterSetting CopyTo(IFilterSetting _setting)
		{
			// A target of another filter type yields null rather than an exception; a null target
			// makes a new instance.
			if (_setting != null && !(_setting is OverlayFilterSettings))
			{
				return null;
			}

			OverlayFilterSettings filterSetting;
			if (_setting != null)
			{
				filterSetting = (OverlayFilterSettings)_setting;
			}
			else
			{
				filterSetting = new OverlayFilterSettings();
			}

			// overlay filter
			filterSetting.TypeName = this.TypeName;
			if (filterSetting.OverlayItems == null)
			{
				filterSetting.OverlayItems = new List<OverlayFilterItem>();
			}
			else
			{
				// The target's old items are discarded, so after the copy it holds exactly this
				// filter's items, cloned.
				filterSetting.OverlayItems.Clear();
			}

			for (int i = 0; i < this.OverlayItems.Count; i++)
			{
				filterSetting.OverlayItems.Add(this.OverlayItems[i].Clone());
			}

			return filterSetting;
		}

		/// <summary>
		/// returns a list of predefined custom tc overlays
		/// </summary>
		/// <returns></returns>
		public List<TextOverlayItem> GetCustomTCOverlays()
		{
			List<TextOverlayItem> result = new List<TextOverlayItem>();
			for (int i = 0; i < this.OverlayItems.Count; i++)
			{
				// The type is checked before the cast, so only items declared as Text are treated
				// as TextOverlayItem.
				if (this.OverlayItems[i].ItemType == OverlayFilterItem.OverlayItemType.Text)
				{
					TextOverlayItem textOverlayItem = (TextOverlayItem)this.OverlayItems[i];
					// A Content containing "/CUSTOM:" anywhere counts, whether or not it also
					// holds a date or time marker.
					if (TextOverlayItem.IsCustomTCFormat(textOverlayItem.Content))
					{
						result.Add(textOverlayItem);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// fixes text overlay stuff and cleanup for old usage
		/// </summary>
		public void AdjustTextOverlays()
		{
			// Converts legacy text items whose Content starts with "DATE:" or "TIME CODE:"; the
			// Name field holds the replacement content, with a date pattern as fallback when Name
			// is null.
			for (int i = 0; i < this.OverlayItems.Count; i++)
			{
				OverlayFilterItem item = this.OverlayItems[i];
				if (item.ItemType == OverlayFilterItem.OverlayItemType.Text)
				{
					TextOverlayItem textItem = (TextOverlayItem)item;
					// Content is assumed non-null here; a null Content on a text item throws.
					if (textItem.Content.StartsWith("DATE:"))
					{
						textItem.Content = textItem.Name ?? "<DATE:yyyy/MM/dd>";
						textItem.Name = "Date";
					}
					else if (textItem.Content.StartsWith("TIME CODE:"))
					{
						textItem.Content = textItem.Name ?? "<DATE:yyyy/MM/dd>";
						textItem.Name = "<TIME CODE";
					}
				}
			}
		}

		/// <summary>
		/// Method to save this overlay filter to an .xml file
		/// </summary>
		/// <param name="filePath">the filepath of the .xml file</param>
		/// <returns>false if save process is unsuccessful</returns>
		public bool Save(string filePath)
		{
			return ObmenoSerializationHelper.SerializeToXML_File(filePath, this, false);
		}

		/// <summary>
		/// Method to load an overlay filter from an .xml file
		/// </summary>
		/// <param name="filePath">the path of the .xml file</param>
		/// <returns>returns null if not successful otherwise the new overlay filter object</returns>
		public static OverlayFilterSettings LoadFromFile(string filePath)
		{
			// The helper returns null on failure, so callers must check for null rather than
			// catch.
			object loadObject = ObmenoSerializationHelper.DeserializeXML_File(filePath, typeof(OverlayFilterSettings), false);
			if (loadObject == null)
			{
				return null;
			}

			return (OverlayFilterSettings)loadObject;
		}
	}

	/// <summary>
	/// class to represent each overlay item
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(ImageSequenceOverlayItem))]
	[XmlInclude(typeof(TextOverlayItem))]
	[XmlInclude(typeof(ImageOverlayItem))]
	public abstract partial class OverlayFilterItem
	{
		/// <summary>
		/// overlay type enumeration
		/// </summary>
		[Serializable]
		public enum OverlayItemType
		{
			/// <summary>
			/// text overlay
			/// </summary>
			Text = 0,

			/// <summary>
			/// image overlay
			/// </summary>
			Image,

			/// <summary>
			/// image sequence overlay
			/// </summary>
			ImageSequence,
		}

		/// <summary>
		/// name of the overlay
		/// </summary>
		[XmlAttribute]
		public string Name;

		/// <summary>
		/// ID of the overlay
		/// </summary>
		[XmlAttribute]
		public int ID;

		/// <summary>
		/// top left value is percentage
		/// </summary>
		[XmlAttribute]
		public bool Percentage;

		/// <summary>
		/// left Position
		/// </summary>
		[XmlAttribute]
		public uint Left;

		/// <summary>
		/// top Position
		/// </summary>
		[XmlAttribute]
		public uint Top;

		/// <summary>
		/// enable Preview
		/// </summary>
		[XmlAttribute]
		public bool EnablePreview;

		/// <summary>
		/// only Preview, do not process overlay
		/// </summary>
		[XmlAttribute]
		public bool PreviewOnly;

		/// <summary>
		/// type of the item
		/// </summary>
		private OverlayItemType m_ItemType;

		/// <summary>
		/// Type of the item
		/// Important: Don't delete XMLAttribute[]
		/// </summary>
		[XmlAttribute]
		public OverlayItemType ItemType { get => this.m_ItemType; set => this.m_ItemType = value; }

		/// <summary>
		/// Region of the image to overlay. is not being saved!
		/// </summary>
		[XmlIgnore]
		public OverlayRegion Region;

		/// <summary>
		/// background color
		/// </summary>
		[XmlElement]
		public Color Background;

		/// <summary>
		/// basic constructor
		/// </summary>
		/// <param name="_name">Name of the overlay</param>
		/// <param name="_left">left position value</param>
		/// <param name="_top">top position value</param>
		/// <param name="_background">background color</param>
		public OverlayFilterItem(
			string _name,
			bool _percantage,
			uint _left,
			uint _top,
			OverlayFilterItem.Color _background
		)
		{
			// The empty string is overwritten at once, so a null name stays null.
			this.Name = "";
			this.Name = _name;
			this.Percentage = _percantage;
			this.Left = _left;
			this.Top = _top;
			// The background is copied, so later changes to the caller's Color do not affect this
			// item.
			this.Background = new Color(_background);
			this.Region = new OverlayRegion();
		}

		/// <summary>
		/// clone method to overwrite.
		/// </summary>
		/// <returns></returns>
		public abstract OverlayFilterItem Clone();

		/// <summary>
		/// updates the region of the overlay. false if this could not be calculated
		/// </summary>
		/// <param name="maxWidth"></param>
		/// <param name="maxHeight"></param>
		/// <returns></returns>
		public abstract bool UpdateRegion(int maxWidth, int maxHeight);

		/// <summary>
		/// copies the underlying overlay items data to the given destination
		/// </summary>
		/// <param name="_item">destination overlay item the values getting copied to</param>
		public void CopyTo(OverlayFilterItem _item)
		{
			_item.Name = this.Name;
			_item.Percentage = this.Percentage;
			_item.Left = this.Left;
			_item.Top = this.Top;
			_item.Background = new Color(this.Background);
			// Region is cloned rather than shared so the destination's computed region can change
			// independently.
			_item.Region = this.Region.Clone();
			_item.EnablePreview = this.EnablePreview;
			_item.PreviewOnly = this.PreviewOnly;
		}

		/// <summary>
		/// color helper class
		/// </summary>
		[Serializable]
		public partial class Color
		{
			/// <summary>
			/// red part
			/// </summary>
			[XmlAttribute]
			public uint Red;

			/// <summary>
			/// green part
			/// </summary>
			[XmlAttribute]
			public uint Green;

			/// <summary>
			/// blue part
			/// </summary>
			[XmlAttribute]
			public uint Blue;

			/// <summary>
			/// alpha part
			/// </summary>
			[XmlAttribute]
			public uint Alpha;

			/// <summary>
			/// transparency helper property
			/// </summary>
			[XmlIgnore]
			public bool IsTransparent { get => this.Alpha == 0; set => this.Alpha = (uint)(value ? 0 : 100); }

			/// <summary>
			/// basic constructor for color, sets effectively to black
			/// </summary>
			public Color() : this(0, 0, 0, 100)
			{
			}

			/// <summary>
			/// constructor with given values
			/// </summary>
			/// <param name="_red"></param>
			/// <param name="_green"></param>
			/// <param name="_blue"></param>
			public Color(uint _red, uint _green, uint _blue) : this(_red, _green, _blue, 100)
			{
			}

			/// <summary>
			/// constructor with values including alpha transparency
			/// </summary>
			/// <param name="_red"></param>
			/// <param name="_green"></param>
			/// <param name="_blue"></param>
			/// <param name="_alpha"></param>
			public Color(uint _red, uint _green, uint _blue, uint _alpha)
			{
				this.Red = _red;
				this.Green = _green;
				this.Blue = _blue;
				this.Alpha = _alpha;
			}

			/// <summary>
			/// converts this instance to windows system color
			/// </summary>
			/// <returns></returns>
			public System.Drawing.Color ToSystemColor()
			{
				// Alpha is scaled from 0..100 to 0..255, e.g. 50 gives (int)127.5 = 127; Alpha
				// above 100 or channels above 255 make FromArgb throw.
				return System.Drawing.Color.FromArgb((int)((this.Alpha / (double)100) * 255), (int)this.Red, (int)this.Green, (int)this.Blue);
			}
		}

		/// <summary>
		/// font helper class to serialize font
		/// </summary>
		[Serializable]
		public partial class Font
		{
			/// <summary>
			/// Font name ("Arial", "Tahoma", or whatever)
			/// </summary>
			[XmlAttribute]
			public string FaceName;

			/// <summary>
			/// Font size
			/// </summary>
			[XmlAttribute]
			public int FontSize;

			/// <summary>
			///  Character set (0 means latin charset unless appropriate and available non-latin charset are detected)
			/// </summary>
			[XmlAttribute]
			public byte CharSet;

			/// <summary>
			/// Italic mode on/off
			/// </summary>
			[XmlAttribute]
			public bool Italic;

			/// <summary>
			/// Underline mode on/off
			/// </summary>
			[XmlAttribute]
			public bool Underline;

			/// <summary>
			/// How bold the font is, from 0 through 1000. 0 means use default value. FALSE
			/// </summary>
			[XmlAttribute]
			public uint Weight;

			/// <summary>
			/// constructor with a given font
			/// </summary>
			/// <param name="_faceName">face name</param>
			/// <param name="fntSize">size</param>
			/// <param name="_charSet">character length</param>
			/// <param name="_italic">italic</param>
			/// <param name="_underline">underline</param>
			/// <param name="_weight">weight</param>
			public Font(string _faceName, int fntSize, byte _charSet, bool _italic, bool _underline, uint _weight)
			{
				// These defaults are replaced at once by the arguments.
				this.FaceName = "Arial";
				this.FontSize = 120;
				this.Weight = 500;

				this.FaceName = _faceName;
				this.FontSize = fntSize;
				this.CharSet = _charSet;
				this.Italic = _italic;
				this.Underline = _underline;
				this.Weight = _weight;
			}

			/// <summary>
			/// Fontsize nach Windows Systemfont umwandeln
			/// </summary>
			/// <returns></returns>
			public System.Drawing.Font ToSystemFont()
			{
				// With no face name there is no font to build, so null is returned and the caller
				// must handle it.
				if (string.IsNullOrEmpty(this.FaceName))
				{
					return null;
				}

				System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
				// Only a weight of exactly 700 turns on bold; other weights such as 600 or 800
				// give a regular face.
				if (this.Weight == 700)
				{
					fs |= System.Drawing.FontStyle.Bold;
				}

				if (this.Italic)
				{
					fs |= System.Drawing.FontStyle.Italic;
				}

				if (this.Underline)
				{
					fs |= System.Drawing.FontStyle.Underline;
				}

				// FontSize is stored in tenths of a point, e.g. 120 gives a 12 pt font.
				System.Drawing.Font result = new System.Drawing.Font(this.FaceName, this.FontSize / 10f, fs, System.Drawing.GraphicsUnit.Point, this.CharSet);
				return result;
			}
		}

		/// <summary>
		/// simple struct to represent an overlay region
		/// </summary>
		[Serializable]
		public class OverlayRegion
		{
			/// <summary>
			/// left position value
			/// </summary>
			[XmlAttribute]
			public int Left;

			/// <summary>
			/// top position value
			/// </summary>
			[XmlAttribute]
			public int Top;

			/// <summary>
			/// region width
			/// </summary>
			[XmlAttribute]
			public int Width;

			/// <summary>
			/// region height
			/// </summary>
			[XmlAttribute]
			public int Height;

			/// <summary>
			/// basic region without any values
			/// </summary>
			public OverlayRegion() : this(0, 0, 0, 0)
			{
			}

			/// <summary>
			/// constructor with given values
			/// </summary>
			/// <param name="left">left value</param>
			/// <param name="top">top value</param>
			/// <param name="width">width value</param>
			/// <param name="height">height value</param>
			public OverlayRegion(int left, int top, int width, int height)
			{
				this.Left = left;
				this.Top = top;
				this.Width = width;
				this.Height = height;
			}

			/// <summary>
			/// returns a clone of this OverlayRegion
			/// </summary>
			/// <returns>new cloned instance of this OverlayRegion</returns>
			public OverlayRegion Clone()
			{
				// All fields are value types, so a memberwise copy is a full independent copy.
				return (OverlayRegion)this.MemberwiseClone();
			}
		}
	}

	/// <summary>
	/// Overlay Filter item to do Image Sequence overlays
	/// </summary>
	[Serializable]
	public partial class ImageSequenceOverlayItem : OverlayFilterItem
	{
		/// <summary>
		/// alpha value
		/// </summary>
		[XmlAttribute]
		public uint Alpha;

		/// <summary>
		/// file extension
		/// </summary>
		[XmlAttribute]
		public string FileExtension;

		/// <summary>
		/// folder path
		/// </summary>
		[XmlAttribute]
		public string FolderPath;

		/// <summary>
		/// base name of the image sequence files
		/// </summary>
		[XmlAttribute]
		public string BaseName;

		/// <summary>
		/// counter starting value
		/// </summary>
		[XmlAttribute]
		public int CounterStart;

		/// <summary>
		/// counter end value
		/// </summary>
		[XmlAttribute]
		public int CounterEnd;

		/// <summary>
		/// matching digitcount within the files
		/// </summary>
		[XmlAttribute]
		public int DigitCount;

		/// <summary>
		/// preload image number
		/// </summary>
		[XmlAttribute]
		public int Preload;

		/// <summary>
		/// format string of the additional data to describe the image sequence overlay
		/// </summary>
		private static string m_strImageInfoFormat;

		/// <summary>
		/// class constructor to initialize static values
		/// </summary>
		static ImageSequenceOverlayItem()
		{
			// The info format is read once per type from the language provider and shared by all
			// instances, so a language change after first use is not reflected.
			ImageSequenceOverlayItem.m_strImageInfoFormat = ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Filter_Overlay", "ImageSequenceInfoFormat");
		}

		/// <summary>
		/// basic constructor
		/// </summary>
		/// <param name="name">name for overlay</param>
		/// <param name="id">id for overlay</param>
		/// <param name="enbPreview">enable preview</param>
		/// <param name="_left">left position</param>
		/// <param name="_top">top position</param>
		/// <param name="percentage">position is given in percentage</param>
		/// <param name="_back">background color</param>
		/// <param name="_alpha">alpha value (level of transparency)</param>
		/// <param name="baseName">base name of sequence</param>
		/// <param name="dirPath">directory path of sequence</param>
		/// <param name="fileExt">file extension</param>
		/// <param name="cStart">start of number counter</param>
		/// <param name="cEnd">end of number counter</param>
		/// <param name="digCount">number of digits</param>
		/// <param name="preLd">preload value</param>
		public ImageSequenceOverlayItem(
			string name,
			int id,
			bool enbPreview,
			bool onlyPreview,
			uint _left,
			uint _top,
			bool percentage,
			Color _back,
			uint _alpha,
			string baseName,
			string dirPath,
			string fileExt,
			int cStart,
			int cEnd,
			int digCount,
			int preLd
		)
		{
			this.Name = name;
			this.ID = id;
			this.EnablePreview = enbPreview;
			this.PreviewOnly = onlyPreview;
			this.Percentage = percentage;
			this.ItemType = OverlayItemType.ImageSequence;
			this.Left = _left;
			this.Top = _top;
			this.Background = new Color(_back);
			this.Alpha = _alpha;
			this.BaseName = baseName;
			this.FolderPath = dirPath;
			this.FileExtension = fileExt;
			this.CounterStart = cStart;
			this.CounterEnd = cEnd;
			this.DigitCount = digCount;
			this.Preload = preLd;
		}

		/// <summary>
		/// updates the region of the overlay. false if this could not be calculated
		/// </summary>
		/// <param name="maxWidth">maximum width</param>
		/// <param name="maxHeight">maximum height</param>
		/// <returns>false if this could not be calculated</returns>
		public override bool UpdateRegion(int maxWidth, int maxHeight)
		{
			return true;
		}

		/// <summary>
		/// clones this instance
		/// </summary>
		/// <returns>cloned nstance of this instance</returns>
		public override OverlayFilterItem Clone()
		{
			// A memberwise copy with its own Background and Region objects, so changing them in
			// place on one does not affect the other.
			ImageSequenceOverlayItem dest = (ImageSequenceOverlayItem)this.MemberwiseClone();
			dest.Background = this.Background == null ? null : new Color(this.Background);
			dest.Region = this.Region?.Clone();
			return dest;
		}

		/// <summary>
		/// converts this instance to a user readable string with additional information specific to this instance
		/// </summary>
		/// <returns>additional information specific to this instance</returns>
		public override string ToString()
		{
			// The format's placeholders map as 0 Name, 1 BaseName, 2 CounterStart, 3 CounterEnd, 4
			// Left, 5 Top.
			return string.Format(ImageSequenceOverlayItem.m_strImageInfoFormat, this.Name, this.BaseName, this.CounterStart, this.CounterEnd, this.Left, this.Top);
		}
	}

	/// <summary>
	/// overlay item for one imagefile
	/// </summary>
	[Serializable]
	public partial class ImageOverlayItem : OverlayFilterItem
	{
		/// <summary>
		/// alpha value
		/// </summary>
		[XmlAttribute]
		public uint Alpha;

		/// <summary>
		/// path to image file
		/// </summary>
		[XmlAttribute]
		public string ImageFile;

		/// <summary>
		/// format string of the additional data to describe the image sequence overlay
		/// </summary>
		private static string m_strImageInfoFormat;

		/// <summary>
		/// class constructor to initialize static values
		/// </summary>
		static ImageOverlayItem()
		{
			ImageOverlayItem.m_strImageInfoFormat = ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Filter_Overlay", "ImageInfoFormat");
		}

		/// <summary>
		/// basic constructor
		/// </summary>
		/// <param name="name">name for overlay</param>
		/// <param name="id">id for overlay</param>
		/// <param name="enbPreview">enable preview</param>
		/// <param name="_left">left position</param>
		/// <param name="_top">top position</param>
		/// <param name="percentage">position is given in percentage</param>
		/// <param name="_back">background color</param>
		/// <param name="_alpha">alpha value (level of transparency)</param>
		/// <param name="_imageFile">imagefile name</param>
		public ImageOverlayItem(
			string name,
			int id,
			bool enbPreview,
			bool onlyPreview,
			uint _left,
			uint _top,
			bool percentage,
			Color _back,
			uint _alpha,
			string _imageFile
		)
		{
			this.Name = name;
			this.ID = id;
			this.EnablePreview = enbPreview;
			this.PreviewOnly = onlyPreview;
			this.Percentage = percentage;
			this.ItemType = OverlayItemType.Image;
			this.Left = _left;
			this.Top = _top;
			this.Background = new Color(_back);
			this.Alpha = _alpha;
			this.ImageFile = _imageFile;
		}

		/// <summary>
		/// clones this instance
		/// </summary>
		/// <returns>cloned nstance of this instance</returns>
		public override OverlayFilterItem Clone()
		{
			// deep copy
			ImageOverlayItem dest = new ImageOverlayItem(this);
			return dest;
		}

		/// <summary>
		/// updates the region of the overlay. false if this could not be calculated
		/// </summary>
		/// <param name="maxWidth"></param>
		/// <param name="maxHeight"></param>
		/// <returns></returns>
		public override bool UpdateRegion(int maxWidth, int maxHeight)
		{
			bool success = false;

			try
			{
				if (!string.IsNullOrEmpty(this.ImageFile) && File.Exists(this.ImageFile))
				{
					// The image is opened and disposed only to check that it loads; a file that
					// cannot be decoded makes the method report failure.
					Image img = Image.FromFile(this.ImageFile);
					int width = img.Width;
					int height = img.Height;
					img.Dispose();
				}

				success = true;
			}
			catch
			{
				success = false;
			}

			if (!success)
			{
				// On failure the region is zeroed so no stale size from an earlier call remains.
				this.Region.Left = this.Region.Top = this.Region.Width = this.Region.Height = 0;
			}
			return success;
		}

		/// <summary>
		/// converts this instance to a user readable string with additional information specific to this instance
		/// </summary>
		/// <returns>additional information specific to this instance</returns>
		public override string ToString()
		{
			// The format's placeholders map as 0 Name, 1 ImageFile, 2 Left, 3 Top.
			return string.Format(ImageOverlayItem.m_strImageInfoFormat, this.Name, this.ImageFile, this.Left, this.Top);
		}
	}

	/// <summary>
	/// Text overlay item object
	/// </summary>
	[Serializable]
	public partial class TextOverlayItem : OverlayFilterItem
	{
		/// <summary>
		/// format string of the additional data to describe the image sequence overlay
		/// </summary>
		private static string m_strTextInfoFormat;

		private static string m_strDefOvrText;

		/// <summary>
		/// Text Overlay Text Alignment enumeration
		/// </summary>
		public enum OverlayTextAlignment
		{
			/// <summary>
			/// align left
			/// </summary>
			Left = 0,

			/// <summary>
			/// align center
			/// </summary>
			Center,

			/// <summary>
			/// align right
			/// </summary>
			Right,
		}

		/// <summary>
		/// content of the text
		/// if file:// then a text file content will be overlayed
		/// </summary>
		[XmlAttribute]
		public string Content;

		/// <summary>
		/// max length of the text
		/// </summary>
		[XmlAttribute]
		public int MaxLength;

		/// <summary>
		/// variable length
		/// </summary>
		[XmlAttribute]
		public bool VariableLength;

		/// <summary>
		/// text alignment
		/// </summary>
		[XmlAttribute]
		public OverlayTextAlignment TextAlignment;

		/// <summary>
		/// time difference in seconds
		/// </summary>
		[XmlAttribute]
		public int TimeDifference;

		/// <summary>
		/// indicates if the overlay should use the TC OUT or TC IN value
		/// when this is used on recording thread
		/// </summary>
		[XmlAttribute]
		public bool UpdateTCWithIn;

		/// <summary>
		/// foreground color
		/// </summary>
		[XmlElement]
		public Color ForeColor;

		/// <summary>
		/// the font from of the overlay
		/// </summary>
		[XmlElement]
		public Font TextFont;

		/// <summary>
		/// class constructor to initialize static values
		/// </summary>
		static TextOverlayItem()
		{
			TextOverlayItem.m_strTextInfoFormat = ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Filter_Overlay", "TextInfoFormat");
			TextOverlayItem.m_strDefOvrText = ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Filter_Overlay", "DefaultOverlayText");
		}

		/// <summary>
		/// basic constructor
		/// </summary>
		/// <param name="name">name for overlay</param>
		/// <param name="id">id for overlay</param>
		/// <param name="enbPreview">enable preview</param>
		/// <param name="_left">left position</param>
		/// <param name="_top">top position</param>
		/// <param name="_maxLen">maximum length of text (-1 for unknown)</param>
		/// <param name="_foreColor">foreground color</param>
		/// <param name="_backColor">background color</param>
		/// <param name="_font">font of the text</param>
		/// <param name="_content">content of the text</param>
		/// <param name="_timeFrom">time to lay over</param>
		public TextOverlayItem(
			string name,
			int id,
			bool enbPreview,
			bool onlyPreview,
			uint _left,
			uint _top,
			bool percentage,
			int maxLen,
			bool varLength,
			Color _backColor,
			Color _color,
			Font _font,
			string _content,
			OverlayTextAlignment textAlign,
			int timeDiff,
			bool tcRecIn
		)
		{
			this.Name = name;
			this.ID = id;
			this.EnablePreview = enbPreview;
			this.PreviewOnly = onlyPreview;
			this.ItemType = OverlayItemType.Text;
			this.Left = _left;
			this.Top = _top;
			this.Percentage = percentage;
			this.MaxLength = maxLen;
			this.VariableLength = varLength;
			this.Background = new Color(_backColor);
			this.ForeColor = new Color(_color);
			this.TextFont = new Font(_font);
			this.Content = _content;
			this.TextAlignment = textAlign;
			this.TimeDifference = timeDiff;
			this.UpdateTCWithIn = tcRecIn;
		}

		/// <summary>
		/// clones this instance
		/// </summary>
		/// <returns>cloned nstance of this instance</returns>
		public override OverlayFilterItem Clone()
		{
			// deep copy
			TextOverlayItem dest = new TextOverlayItem(this);
			return dest;
		}

		/// <summary>
		/// updates the region of the overlay. false if this could not be calculated
		/// </summary>
		/// <param name="maxWidth"></param>
		/// <param name="maxHeight"></param>
		/// <returns></returns>
		public override bool UpdateRegion(int maxWidth, int maxHeight)
		{
			// success never becomes true here, so this always zeroes the region and returns false.
			bool success = false;

			if (!success)
			{
				this.Region.Left = this.Region.Top = this.Region.Width = this.Region.Height = 0;
			}
			return success;
		}

		/// <summary>
		/// reads the custom tc value of a predefined tc format
		/// </summary>
		/// <returns>TimeCode.Empty if this object is not using a customtc format</returns>
		public TimeCode GetCustomTCVal()
		{
			// Only content holding both a date, time or timecode marker and "/CUSTOM:" is parsed;
			// anything else gives TimeCode.Empty.
			if ((!IsPredefinedFormat(this.Content) && !this.IsTimeCode()) || !IsCustomTCFormat(this.Content))
			{
				return TimeCode.Empty;
			}

			// The eight added characters skip "/CUSTOM:" itself, so hmsf starts at the hours.
			int idx = this.Content.IndexOf("/CUSTOM:") + 8;
			string hmsf = this.Content.Substring(idx, this.Content.Length - idx);

			// The text after the marker must be laid out as "hh:mm:ss:ff" with two digits per part
			// at offsets 0, 3, 6 and 9, e.g. "01:02:03:04" gives 1 h 2 m 3 s 4 f; shorter or
			// non-numeric text throws.
			int h = int.Parse(hmsf.Substring(0, 2));
			int m = int.Parse(hmsf.Substring(3, 2));
			int s = int.Parse(hmsf.Substring(6, 2));
			int f = int.Parse(hmsf.Substring(9, 2));
			return new TimeCode(h, m, s, f);
		}

		/// <summary>
		/// converts this instance to a user readable string with additional information specific to this instance
		/// </summary>
		/// <returns>additional information specific to this instance</returns>
		public override string ToString()
		{
			return string.Format(TextOverlayItem.m_strTextInfoFormat, this.Name, this.Content, this.Left, this.Top);
		}

		/// <summary>
		/// Checks if this overlay represents date or time
		/// </summary>
		/// <returns></returns>
		public bool IsDateTime()
		{
			if (string.IsNullOrWhiteSpace(this.Content))
			{
				return false;
			}
			#pragma warning disable S1066,RCS1238
			// "<TIME:" counts as date/time only when the content is not a timecode, so timecode
			// content that also contains "<TIME:" is not reported twice.
			return this.Content.Contains("<DATE:") ||
			       (!this.IsTimeCode() && this.Content.Contains("<TIME:"));
			#pragma warning restore S1066,RCS1238
		}

		/// <summary>
		/// Checks if this overlay represents timecode
		/// </summary>
		/// <returns></returns>
		public bool IsTimeCode()
		{
			return !string.IsNullOrWhiteSpace(this.Content) && this.Content.Contains("<TIME CODE");
		}

		/// <summary>
		/// Checks if format is a prefefined timecode or date/time format
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsPredefinedFormat(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			// Trimming does not affect IndexOf here; it matters for the StartsWith check in
			// IsEmbeddedTCFormat.
			text = text.Trim();
			int idx = text.IndexOf("<DATE:");
			if (idx == -1)
			{
				idx = text.IndexOf("<TIME:");
			}
			return idx > -1;
		}

		/// <summary>
		/// Checks if format is a custom format
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsCustomTCFormat(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			text = text.Trim();
			return text.IndexOf("/CUSTOM:") > -1;
		}

		/// <summary>
		/// Checks if format is a embedded timecode format
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsEmbeddedTCFormat(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			text = text.Trim();
			// Only a leading "<TIME CODE/EMB" after trimming counts; the same text later in the
			// content does not.
			return text.StartsWith("<TIME CODE/EMB");
		}
	}
}
