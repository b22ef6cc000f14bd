using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Engine.Utility
{
    public class ObmenoStringHelper
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        static extern bool PathCompactPathEx([Out] StringBuilder pszOut,
                            string szPath, int cchMax, int dwFlags);

        /// <summary>
        /// Returns each substring that starts at _start and runs through the next _finish, both
        /// delimiters included. An unclosed last part runs to the end of the string. Example:
        /// "a[b]c[d" with '[' and ']' gives "[b]" and "[d". A null string throws.
        /// </summary>
        public static string[] ParseString(string _string, char _start, char _finish)
        {
            List<string> _result = new List<string>();
            int _begIdx=_string.IndexOf(_start, 0);
            int _endIdx=-1;
            
            while (_begIdx!=-1)
            {                
                _endIdx = _string.IndexOf(_finish, _begIdx);
                if (_endIdx != -1)
                    _result.Add(_string.Substring(_begIdx, _endIdx - _begIdx+1));
                else
                {
                    _result.Add(_string.Substring(_begIdx, _string.Length - _begIdx));
                    break;
                }
                _begIdx = _string.IndexOf(_start , _endIdx);
            }
            if (_result.Count == 0)
                return new string[0];
            return _result.ToArray();
        }

        /// <summary>
        /// Puts splitter between items and none after the last: ["a","b"] with "," gives "a,b". A
        /// null or empty array gives null.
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
        /// Index of the first ASCII digit. Gives -1 when there is none or the string is null or
        /// empty.
        /// </summary>
        public static int FindFirstNumber(string str)
        {
            if (string.IsNullOrEmpty(str)) return -1;
            return str.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
        }

        /// <summary>
        /// Shortens the path with an ellipsis through the Windows shell API so it fits maxChars
        /// characters, the terminating null included.
        /// </summary>
        public static string GetShortPath(string pathToShorten, int maxChars)
        {    
            var shortPath = new StringBuilder(maxChars + 10);
            PathCompactPathEx(shortPath, pathToShorten, maxChars, 0);
            return shortPath.ToString();
        }
    }
}
