/*
 * String helpers for games: named or positional placeholder filling, whitespace-free splitting,
 * repeated joining, path trimming and newline replacement. The named InjectVars keeps its match
 * list and current name and value in static fields rather than locals, so each call overwrites the
 * previous call's values. TrimSplit keeps a static cache of one-element separator arrays keyed by
 * the splitter string, and that cache grows by one entry for each new splitter. All methods are
 * stateless otherwise and return new strings.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Com.NordeVo.Utility {
    public static class StringUtility {
        private const string _EMPTY = "";
        private const string _COMA = ",";

        /// <summary>
        /// Matches a brace-wrapped run of word characters such as "{hp}", so "{ hp }" or "{}" is
        /// left alone.
        /// </summary>
        private const string _PATTERN_INJECT = @"{\w+}";

        private static MatchCollection _MATCHES;
        private static string _VAR_NAME;
        private static object _VAR_VALUE;

        static Regex _REGEX_SPLIT = new Regex(@"\s+");
        static Dictionary<string, string[]> _SPLITTERS = new Dictionary<string, string[]>();

        public static string InjectVars(string source, Dictionary<string, object> values) {
            if (source == null) {
                return string.Empty;
            }
            if (values == null) {
                return source;
            }

            _MATCHES = Regex.Matches(source, _PATTERN_INJECT);
            foreach (Match matche in _MATCHES) {
                foreach (Capture capture in matche.Captures) {
                    // Strips the braces: "{hp}" has length 4, so Substring(1, 2) gives "hp".
                    _VAR_NAME = capture.Value.Substring(1, capture.Length - 2);
                    // A missing key or a null value writes the bare name back, so "{hp}" with no
                    // entry becomes "hp".
                    if (!values.TryGetValue(_VAR_NAME, out _VAR_VALUE) || _VAR_VALUE == null) {
                        _VAR_VALUE = _VAR_NAME;
                    }
                    // Replace swaps every occurrence at once, so a repeated placeholder is filled
                    // on its first match and later matches find nothing left.
                    source = source.Replace(capture.Value, _VAR_VALUE.ToString());
                }
            }
            return source;
        }

        /// <summary>
        /// Positional form using string.Format ("{0}", "{1}"); on a format exception it logs the
        /// source and values to the Unity console and returns the source unchanged.
        /// </summary>
        public static string InjectVars(string source, params Object[] values) {
            if (source == null) {
                return string.Empty;
            }
            if (values == null) {
                return source;
            }

            try {
                return string.Format(source, values);
            } catch (Exception) {
                string exceptionArg = "InjectVars format error => source = '" + source + "' / values = '[";

                for (int i = 0; i < values.Length; i++) {
                    exceptionArg += values[i] + (i < values.Length - 1 ? ", " : "]'");
                }
                UnityEngine.Debug.LogError(exceptionArg);
            }
            return source;
        }

        public static string InjectVars(string source, List<string> values) {
            if (source == null) {
                return string.Empty;
            }
            if (values == null) {
                return source;
            }
            // Converts the list so it binds to the params overload as the argument array.
            return InjectVars(source, values.ToArray());
        }

        public static string[] TrimSplit(string s) {
            if (s == null) {
                return null;
            }
            return TrimSplit(s, _COMA);
        }

        public static string[] TrimSplit(string s, string splitter) {
            if (s == null || splitter == null) {
                return null;
            }
            // Removes all whitespace, inside tokens too: "a b, c" becomes "ab,c" and splits to
            // ["ab", "c"]; empty pieces from ",," are dropped.
            string txt = _REGEX_SPLIT.Replace(s, _EMPTY);

            // Split needs a string array, so one is built per splitter and reused on later calls.
            if (!_SPLITTERS.ContainsKey(splitter)) {
                _SPLITTERS.Add(splitter, new[] { splitter });
            }
            return txt.Split(_SPLITTERS[splitter], StringSplitOptions.RemoveEmptyEntries);
        }

        public static string DuplicateJoin(string source, int count) {
            return DuplicateJoin(source, _EMPTY, count);
        }

        /// <summary>
        /// Example: ("ab", "-", 3) gives "ab-ab-ab"; a count of zero or less returns an empty
        /// string.
        /// </summary>
        public static string DuplicateJoin(string source, string separator, int count) {
            string res = string.Empty;
            for (int i = 0; i < count; i++) {
                res += source + (i < count - 1 ? separator : string.Empty);
            }
            return res;
        }

        //Usefull for Android imported backgrounds... => transform "C:/mypath/myfile.jpg" -> "myfile.jpg"
        public static string ExtractFilenameFromPath(string filepath) {
            // Backslashes are turned into slashes first so Windows paths split the same way; with
            // no slash, LastIndexOf gives -1 and the whole string is returned.
            filepath = filepath.Replace('\\', '/');
            return filepath.Substring(filepath.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Replaces the new lines in a string with one character
        /// </summary>
        /// <returns>The new lines.</returns>
        /// <param name="text">The text to change</param>
        /// <param name="replaceWith">The character/string to replace with</param>
        public static string ReplaceNewlines(string text, string replaceWith) 
        {
            // "\r\n" is replaced first so a Windows line break becomes one replacement instead of
            // two.
            return text.Replace("\r\n", replaceWith).Replace("\n", replaceWith).Replace("\r", replaceWith);
        }
    }
}
