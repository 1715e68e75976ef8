// Stand-in for I2 Localization's I2.Loc.RTLFixerTool, which the project's RTLFixer calls line by line: it lays a
// right-to-left line (Arabic, Hebrew) out in visual left-to-right order. Plain form: the characters are
// reversed, runs of left-to-right letters and digits keep their order, brackets are mirrored; without
// showTashkeel the Arabic diacritics are dropped, with useHinduNumbers the digits of an Arabic line become
// Arabic-Indic digits. No letter shaping. A line without right-to-left letters is left as it is.
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
    public static class RTLFixerTool
    {
        public static bool showTashkeel = true;
        public static bool useHinduNumbers = false;

        static bool IsHebrew(char c) { return c >= '\u0590' && c <= '\u05FF'; }

        static bool IsArabic(char c)
        {
            return (c >= '\u0600' && c <= '\u06FF') || (c >= '\u0750' && c <= '\u077F')
                || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }

        static bool IsRtlLetter(char c) { return (IsHebrew(c) || IsArabic(c)) && !char.IsDigit(c); }

        static bool IsTashkeel(char c) { return (c >= '\u064B' && c <= '\u065F') || c == '\u0670'; }

        static bool IsLtr(char c) { return char.IsDigit(c) || (char.IsLetter(c) && !IsRtlLetter(c)); }

        static char Mirror(char c)
        {
            switch (c)
            {
                case '(': return ')';
                case ')': return '(';
                case '[': return ']';
                case ']': return '[';
                case '{': return '}';
                case '}': return '{';
                case '<': return '>';
                case '>': return '<';
                default: return c;
            }
        }

        public static string FixLine(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            bool rtl = false, arabic = false;
            foreach (char c in str)
            {
                if (IsRtlLetter(c)) rtl = true;
                if (IsArabic(c) && char.IsLetter(c)) arabic = true;
            }
            if (!rtl) return str;

            var text = new StringBuilder();
            foreach (char c in str)
            {
                if (!showTashkeel && IsTashkeel(c)) continue;
                if (useHinduNumbers && arabic && c >= '0' && c <= '9') text.Append((char)('\u0660' + (c - '0')));
                else text.Append(c);
            }

            // Split into runs: left-to-right runs stay whole, everything else is one character per run.
            var runs = new List<string>();
            for (int i = 0; i < text.Length;)
            {
                if (IsLtr(text[i]))
                {
                    int j = i;
                    while (j < text.Length && IsLtr(text[j])) j++;
                    runs.Add(text.ToString(i, j - i));
                    i = j;
                }
                else
                {
                    runs.Add(Mirror(text[i]).ToString());
                    i++;
                }
            }
            runs.Reverse();
            return string.Concat(runs);
        }
    }
}
