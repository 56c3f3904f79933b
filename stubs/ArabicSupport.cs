// Replacement for the ArabicSupport library (outside code, not served by any registry): ArabicFixer
// gives each Arabic and Persian letter its joined presentation form and reverses the text, so that a
// left-to-right text renderer shows it right to left with joined letters.
using System;
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// How many forms each letter from U+0621 to U+064A has in Unicode's presentation forms B,
		// which list them in that order from U+FE80: 1 isolated only, 2 isolated and final, 4 isolated,
		// final, initial and medial; 0 for the code points between that have none.
		const string Forms = "122224242444442222444444440000004444444224";
		const char Tatweel = '\u0640', Lam = '\u0644';
		static readonly Dictionary<char, int[]> letters = new Dictionary<char, int[]>();
		static readonly Dictionary<char, int> lamAlef = new Dictionary<char, int>
		{
			{ '\u0622', 0xFEF5 }, { '\u0623', 0xFEF7 }, { '\u0625', 0xFEF9 }, { '\u0627', 0xFEFB }
		};

		static ArabicFixer()
		{
			int isolated = 0xFE80;
			for (int i = 0; i < Forms.Length; i++)
				if (Forms[i] != '0')
				{
					letters[(char)(0x0621 + i)] = new[] { isolated, Forms[i] - '0' };
					isolated += Forms[i] - '0';
				}
			// The Persian letters, from presentation forms A.
			letters['\u067E'] = new[] { 0xFB56, 4 };
			letters['\u0686'] = new[] { 0xFB7A, 4 };
			letters['\u0698'] = new[] { 0xFB8A, 2 };
			letters['\u06A9'] = new[] { 0xFB8E, 4 };
			letters['\u06AF'] = new[] { 0xFB92, 4 };
			letters['\u06CC'] = new[] { 0xFBFC, 4 };
		}

		static int FormCount(string text, int i)
		{
			int[] letter;
			return i < 0 || i >= text.Length ? 0 : text[i] == Tatweel ? 4 : letters.TryGetValue(text[i], out letter) ? letter[1] : 0;
		}

		public static string Fix(string text)
		{
			StringBuilder shaped = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				int[] letter;
				if (!letters.TryGetValue(text[i], out letter))
				{
					shaped.Append(text[i]);
					continue;
				}
				bool before = letter[1] > 1 && FormCount(text, i - 1) == 4;
				int ligature;
				if (text[i] == Lam && i + 1 < text.Length && lamAlef.TryGetValue(text[i + 1], out ligature))
				{
					shaped.Append((char)(ligature + (before ? 1 : 0)));
					i++;
					continue;
				}
				bool after = letter[1] == 4 && FormCount(text, i + 1) > 1;
				int form = before && after ? 3 : after ? 2 : before ? 1 : 0;
				shaped.Append((char)(letter[0] + form));
			}
			char[] reversed = shaped.ToString().ToCharArray();
			Array.Reverse(reversed);
			return new string(reversed);
		}
	}
}
