/*
 * Holds one table for export: header names, column widths and row cells.
 */
using System.Collections.Generic;

namespace Diagnostics
{
    internal class ExportData
    {
        public string[] Headers;
        public int[] ColumnWidths;
        public List<string[]> Rows;
    }
}
