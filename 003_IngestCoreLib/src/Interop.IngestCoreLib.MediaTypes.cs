/*
 * Declares managed mirrors of native media-format records (audio format, video format and the
 * sub-records for interlacing, rates, planes, crop rectangle and color) plus the integer enums
 * they carry. Each struct uses sequential layout with explicit packing so its field offsets follow
 * C layout rules for marshaling. _video_info nests the smaller structs by value, so resizing any
 * of them shifts every later offset in it.
 */
namespace IngestCoreLib {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// With Pack=4 the three byte fields sit at offsets 4, 5 and 6, one padding byte follows,
    /// channel_mask lands at 8 and the struct is 12 bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _audio_info {
        
        public uint sample_rate;
        
        public byte channel_count;
        
        public byte bit_count;
        
        public byte valid_bit_count;
        
        public uint channel_mask;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _fourccs {
        
        /// <summary>
        /// The enum's underlying type is int, so this wrapper occupies four bytes.
        /// </summary>
        public IngestCoreLib.ids id;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _frame_rect {
        
        public int left;
        
        public int top;
        
        public int right;
        
        public int bottom;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _interlace {
        
        public IngestCoreLib.scan_type Type;
        
        public IngestCoreLib.field_temporal_order field;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _mt_color {
        
        public IngestCoreLib.mt_color_primaries primaries;
        
        public IngestCoreLib.mt_transfer_characteristics transfer_characteristics;
        
        public IngestCoreLib.mt_matrix_coefficients matrix_coefficients;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _planar_info {
        
        public byte Count;
        
        /// <summary>
        /// ByValArray with SizeConst=4 lays each array out inline as four ints: Count at 0, strides
        /// at 4, offsets at 20, 36 bytes total.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=4)]
        public int[] strides;
        
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=4)]
        public int[] offsets;
    }
    
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=4)]
    public struct _ratio {
        
        /// <summary>
        /// No arithmetic is done here, so a zero den_ is passed through unchanged.
        /// </summary>
        public int num_;
        
        public int den_;
    }
    
    /// <summary>
    /// Pack=8 lets the ulong align to eight: avg_bit_count sits at 60, compression at 64,
    /// is_bottom_up at 68, three padding bytes follow, and frame_size_in_bytes starts at 72.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack=8)]
    public struct _video_info {
        
        public IngestCoreLib._interlace interlace_info;
        
        public IngestCoreLib._ratio frame_rate;
        
        public int width;
        
        public int height;
        
        public IngestCoreLib._planar_info planes;
        
        public byte avg_bit_count;
        
        public IngestCoreLib._fourccs compression;
        
        public byte is_bottom_up;
        
        public ulong frame_size_in_bytes;
        
        public IngestCoreLib._frame_rect frame_rect;
        
        public IngestCoreLib._ratio aspect_ratio;
        
        public IngestCoreLib._mt_color color;
    }
    
    public enum field_temporal_order {
        
        field_unknown = 0,
        
        no_fields = 1,
        
        upper_first = 2,
        
        lower_first = 3,
    }

    public enum ids {
        
        /// <summary>
        /// Values are 32-bit integers carried verbatim; a cast from any other native int still
        /// yields an unnamed ids value rather than an error.
        /// </summary>
        unknown_fcc = 808464432,
        
        rgba = 1633838962,
        
        argb = 1650946657,
        
        bgra = 1634887522,
        
        abgr = 1919378017,
        
        rgb = 543319922,
        
        bgr = 1919377952,
        
        yuy2 = 846820729,
        
        uyvy = 2037807477,
        
        yvyu = 1970894457,
        
        yuyv = 1987671417,
        
        v210 = 808530550,
        
        r210 = 808530546,
        
        nv12 = 842102382,
        
        yv12 = 842102393,
        
        yv16 = 909211257,
        
        b64a = 1630811746,
        
        p010 = 808530032,
        
        w010 = 808530039,
        
        yv24 = 875836521,
        
        p210 = 808530544,
        
        rgb24p = 1882468978,
    }
    
    /// <summary>
    /// Numbering is sparse, so code mapping these values must not assume contiguous members.
    /// </summary>
    public enum mt_color_primaries {
        
        primaries_unspecified = 0,
        
        primaries_bt_709 = 1,
        
        primaries_bt_470_m = 4,
        
        primaries_bt_470_b_g = 5,
        
        primaries_bt_601 = 6,
        
        primaries_smpte_240 = 7,
        
        primaries_bt_2020 = 9,
    }
    
    public enum mt_matrix_coefficients {
        
        matrix_unspecified = 0,
        
        matrix_bt_709 = 1,
        
        matrix_bt_470_b_g = 5,
        
        matrix_bt_601 = 6,
        
        matrix_smpte_240 = 7,
        
        matrix_bt_2020_non_const = 9,
        
        matrix_bt_2020_const = 10,
    }
    
    public enum mt_transfer_characteristics {
        
        transfer_unspecified = 0,
        
        transfer_bt_709 = 1,
        
        transfer_bt_470_m = 4,
        
        transfer_bt_470_b_g = 5,
        
        transfer_bt_601 = 6,
        
        transfer_smpte_240 = 7,
        
        /// <summary>
        /// Values jump from 7 to 14; unnamed integers in between still cast without error.
        /// </summary>
        transfer_bt_2020 = 14,
        
        transfer_bt_2100_pq = 16,
        
        transfer_bt_2100_hlg = 18,
    }
    
    public enum scan_type {
        
        unknown_type = 0,
        
        progressive = 1,
        
        interleaved = 2,
        
        single_field = 3,
    }
}
