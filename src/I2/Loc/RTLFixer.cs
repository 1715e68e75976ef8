/*
 * Prepares right-to-left text for display. Every path ends in the three-argument Fix, which tries
 * HindiFixer first and otherwise shapes the text line by line through RTLFixerTool.FixLine.
 * Options reach RTLFixerTool through its static fields, so they are set before any line is fixed.
 * The two-argument overload can leave words in cased scripts as they are and shape only the runs
 * of other words between them.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
	public class RTLFixer
	{
		public RTLFixer()
		{
			
		}

		public static string Fix( string str )
		{
			return Fix(str, false, true);
		}

		public static string Fix( string str, bool rtl )
		{
			if (rtl) return Fix(str);

			string[] words = str.Split(' ');
			string NewStr = string.Empty;

			string tmp = string.Empty;
			foreach (string word in words)
			{
				// A word counts as cased when its middle character (index Length/2, so "hello"
				// checks 'l') has a lowercase form. Such a word is kept unchanged. The run of
				// other words gathered before it is shaped as one piece.
				if (word.Length > 0 && char.IsLower(word.ToLower()[word.Length/2]))
				{
					NewStr += Fix(tmp) + word + " ";
					tmp = string.Empty;
				}else 
				{
					tmp += word + " ";
				}
			}
			if (tmp!=string.Empty)
				NewStr+=Fix(tmp);
			return NewStr;
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			string indiFixed = HindiFixer.Fix(str);
			if (indiFixed!=str) return indiFixed;

            RTLFixerTool.showTashkeel = showTashkeel;
            RTLFixerTool.useHinduNumbers = useHinduNumbers;
		
			// Bare "\n" is first turned into Environment.NewLine so that a single split finds
			// every line.
			if (str.Contains("\n")) str = str.Replace("\n", Environment.NewLine);
			if (str.Contains(Environment.NewLine))
			{
				string[] lines = str.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
				if (lines.Length == 0)
				{
					return RTLFixerTool.FixLine(str);
				}
				else if (lines.Length == 1)
				{
					return RTLFixerTool.FixLine(str);
				}
				else
				{

					string res = RTLFixerTool.FixLine(lines[0]);

					int i = 1;
					if (lines.Length > 1)
						for (; i < lines.Length; ++i)
						{
							res += Environment.NewLine + RTLFixerTool.FixLine(lines[i]);
						}
					return res;
				}
			}
			else
				return RTLFixerTool.FixLine(str);

		}
	}
}
