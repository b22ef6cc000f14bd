/*
 * Small static string helpers: cutting out delimited spans, joining with a separator, finding the
 * first digit and shortening a path for display.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Engine.Utility
{
    public class ObmenoStringHelper
    {
        /// <summary>
        /// Returns each span from a start char to the next finish char, delimiters included. For
        /// example, "a{b}c{d" with '{' and '}' gives "{b}" and "{d"; an unclosed span runs to the
        /// end and stops the scan. Spans do not nest, so "{a{b}}" gives only "{a{b}".
        /// </summary>
        public static string[] ParseString(string _string, char _start, char _finish)
        {
            List<string> _result = new List<string>();
            int _begIdx=_string.IndexOf(_start, 0);
            int _endIdx=-1;
            
            while (_begIdx!=-1)
            {                
                _endIdx = _string.IndexOf(_finish, _begIdx + 1);
                if (_endIdx != -1)
                    _result.Add(_string.Substring(_begIdx, _endIdx - _begIdx+1));
                else
                {
                    _result.Add(_string.Substring(_begIdx, _string.Length - _begIdx));
                    break;
                }
                _begIdx = _string.IndexOf(_start , _endIdx + 1);
            }
            if (_result.Count == 0)
                return new string[0];
            return _result.ToArray();
        }

        /// <summary>
        /// Joins with the splitter and drops the trailing one: ["a","b"] with ", " builds "a, b, "
        /// and returns "a, b". A null or empty array gives null; a null splitter joins with nothing
        /// between.
        /// </summary>
        public static string Merge(string[] arr, string splitter)
        {
            if (arr == null || arr.Length == 0) return null;
            string str = "";
            for (int i = 0; i < arr.Length; i++)
                str += arr[i] + splitter;
            if (str.Length > 0 && !string.IsNullOrEmpty(splitter))
                str = str.Remove(str.Length - splitter.Length);
            return str;
        }

        /// <summary>
        /// Index of the first ASCII digit; -1 when there is none or the input is empty.
        /// </summary>
        public static int FindFirstNumber(string str)
        {
            if (string.IsNullOrEmpty(str)) return -1;
            return str.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
        }

        /// <summary>
        /// Shortens the path with an ellipsis so it fits maxChars characters, a terminating null
        /// counted (as the shell's PathCompactPathEx does): the start of the path is kept up to
        /// "...", then the file name; a file name too long itself is cut, ending in "...".
        /// </summary>
        public static string GetShortPath(string pathToShorten, int maxChars)
        {
            // One character is reserved for the terminator.
            int max = maxChars - 1;
            if (pathToShorten.Length <= max)
                return pathToShorten;
            int sep = pathToShorten.LastIndexOfAny(new char[] { '\\', '/' });
            string name = pathToShorten.Substring(sep + 1);
            // Example: "C:\dir\sub\file.txt" with maxChars 16 gives max 15, and the name
            // "file.txt" fits, so 15 - 8 - 4 = 3 leading characters stay: "C:\...\file.txt". The 4
            // covers "..." plus the separator.
            if (sep < 0 || name.Length + 4 > max)
                return name.Substring(0, Math.Max(0, max - 3)) + "...";
            return pathToShorten.Substring(0, max - name.Length - 4) + "..." + pathToShorten.Substring(sep);
        }
    }
}
