/*
 * Enumerations for control kinds, database kinds, field kinds and grid data types.
 */
namespace MLIntegration
{
    /// <summary>
    /// Numbers are explicit and skip some values, such as 8 here and 7 in CasFieldType, so any
    /// number cast to these enums keeps its meaning only while they stay unchanged.
    /// </summary>
    public enum CasControlType : byte
    {
        TextBox = 0,
        MemoBox = 1,
        DropDown = 2,
        NumericBox = 3,
        DatePicker = 4,
        TimePicker = 5,
        CheckBox = 6,
        CalculaterBox = 7,
        ColorBox = 9,
        MultiValue = 10,
        CheckedList = 11,
        PictureBox = 12,
        ListView = 13,
        DateTimePicker = 14,
        Link = 15,
        Email = 16,
        Image = 17,
        ImageList = 18,
        List = 19,
        RTFEditor = 20,
        None = 255,

    }
    public enum CasDatabaseType
    {
        None = 0,
        SQL = 1,
        Access = 2,
        Oracle = 3,
    }
    public enum CasFieldType : byte
    {
        Group = 0,
        Boolean = 1,
        Date = 2,
        Number = 3,
        String = 4,
        Time = 5,
        Text = 6,
        List = 8,
        Image = 9,
        ImageList = 10,
        RTF = 11,
        Decimal = 12,
        Set = 20,
        None = 255,
    }
}

namespace MLIntegration.Controls
{
    /// <summary>
    /// No explicit numbers: members count from zero in declaration order, so inserting one shifts
    /// the value of every later member.
    /// </summary>
    public enum MLDataType
    {
        Text,
        Decimal,
        Int,
        Date,
        Time,
        DateTime,
        TimeCode,
        Boolean,
    }
}
