// Stand-in for the ArabicSupport library, which no package registry serves: written here from the
// game's one call, not the library's code. It shapes Arabic letters into their joined presentation
// forms and reverses the text, so that a left-to-right renderer shows it right to left.
using System;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // How many forms each letter from U+0621 to U+064A has in Presentation Forms-B, in its order:
        // 1 isolated only, 2 isolated and final (joins the letter before it only), 4 isolated, final,
        // initial and medial, 0 none. The forms of U+0621 start at U+FE80 and each letter follows the last.
        const string FormCounts = "12222424244444222244444444" + "000000" + "4444444224";
        const string AlefsAfterLam = "\u0622\u0623\u0625\u0627";

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            string letters = new string(text
                .Where(c => showTashkeel || c < '\u064B' || c > '\u0652')
                .Select(c => useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + '\u0660') : c).ToArray());
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < letters.Length; i++)
            {
                bool joinsBefore = i > 0 && Forms(letters[i - 1]) == 4 && Forms(letters[i]) > 1;
                int alef = letters[i] == '\u0644' && i + 1 < letters.Length ? AlefsAfterLam.IndexOf(letters[i + 1]) : -1;
                if (alef >= 0)
                {
                    // Lam and the alef after it make one ligature, isolated or final.
                    shaped.Append((char)(0xFEF5 + alef * 2 + (joinsBefore ? 1 : 0)));
                    i++;
                    continue;
                }
                bool joinsAfter = i + 1 < letters.Length && Forms(letters[i]) == 4 && Forms(letters[i + 1]) > 1;
                shaped.Append(Forms(letters[i]) == 0 ? letters[i] : (char)(FirstForm(letters[i]) + (joinsBefore ? 1 : 0) + (joinsAfter ? 2 : 0)));
            }
            char[] reversed = shaped.ToString().ToCharArray();
            Array.Reverse(reversed);
            return new string(reversed);
        }

        static int Forms(char c) => c >= '\u0621' && c <= '\u064A' ? FormCounts[c - '\u0621'] - '0' : 0;

        static int FirstForm(char c) => 0xFE80 + FormCounts.Take(c - '\u0621').Sum(count => count - '0');
    }
}
