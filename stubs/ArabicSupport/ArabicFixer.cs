// Stand-in for the Arabic text helper library (ArabicSupport), written for this project: it gives
// Arabic and Persian letters their presentation forms (shaping, with lam-alef ligatures) and puts
// each line in left-to-right display order, keeping runs of Latin text and numbers readable.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public class ArabicFixer
    {
        // Letter, its isolated presentation form, and how many forms follow in the order isolated,
        // final, initial, medial: 4 joins both ways, 2 joins only the previous letter, 1 joins none.
        static readonly int[] LetterTable =
        {
            0x0621, 0xFE80, 1,  0x0622, 0xFE81, 2,  0x0623, 0xFE83, 2,  0x0624, 0xFE85, 2,
            0x0625, 0xFE87, 2,  0x0626, 0xFE89, 4,  0x0627, 0xFE8D, 2,  0x0628, 0xFE8F, 4,
            0x0629, 0xFE93, 2,  0x062A, 0xFE95, 4,  0x062B, 0xFE99, 4,  0x062C, 0xFE9D, 4,
            0x062D, 0xFEA1, 4,  0x062E, 0xFEA5, 4,  0x062F, 0xFEA9, 2,  0x0630, 0xFEAB, 2,
            0x0631, 0xFEAD, 2,  0x0632, 0xFEAF, 2,  0x0633, 0xFEB1, 4,  0x0634, 0xFEB5, 4,
            0x0635, 0xFEB9, 4,  0x0636, 0xFEBD, 4,  0x0637, 0xFEC1, 4,  0x0638, 0xFEC5, 4,
            0x0639, 0xFEC9, 4,  0x063A, 0xFECD, 4,  0x0641, 0xFED1, 4,  0x0642, 0xFED5, 4,
            0x0643, 0xFED9, 4,  0x0644, 0xFEDD, 4,  0x0645, 0xFEE1, 4,  0x0646, 0xFEE5, 4,
            0x0647, 0xFEE9, 4,  0x0648, 0xFEED, 2,  0x0649, 0xFEEF, 2,  0x064A, 0xFEF1, 4,
            // Persian letters (Presentation Forms-A): peh, tcheh, jeh, keheh, gaf, farsi yeh.
            0x067E, 0xFB56, 4,  0x0686, 0xFB7A, 4,  0x0698, 0xFB8A, 2,  0x06A9, 0xFB8E, 4,
            0x06AF, 0xFB92, 4,  0x06CC, 0xFBFC, 4,
        };

        // Alef after lam: the isolated form of the lam-alef ligature (the final form follows it).
        static readonly Dictionary<char, char> LamAlef = new Dictionary<char, char>
        {
            { '\u0622', '\uFEF5' }, { '\u0623', '\uFEF7' }, { '\u0625', '\uFEF9' }, { '\u0627', '\uFEFB' },
        };

        const char Lam = '\u0644';
        const char Tatweel = '\u0640';
        const string Mirrored = "()[]{}<>«»";

        static readonly Dictionary<char, int> isolatedForm = new Dictionary<char, int>();
        static readonly Dictionary<char, int> formCount = new Dictionary<char, int>();

        static ArabicFixer()
        {
            for (int i = 0; i < LetterTable.Length; i += 3)
            {
                isolatedForm[(char)LetterTable[i]] = LetterTable[i + 1];
                formCount[(char)LetterTable[i]] = LetterTable[i + 2];
            }
        }

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                bool endsWithCr = line.EndsWith("\r");
                if (endsWithCr)
                    line = line.Substring(0, line.Length - 1);
                line = Reorder(Shape(line, showTashkeel, useHinduNumbers));
                lines[i] = endsWithCr ? line + "\r" : line;
            }
            return string.Join("\n", lines);
        }

        // Replaces each letter by the form its neighbours call for; tashkeel do not break joining.
        static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
        {
            var sb = new StringBuilder(line.Length);
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (IsTashkeel(c))
                {
                    if (showTashkeel)
                        sb.Append(c);
                    continue;
                }
                if (useHinduNumbers && c >= '0' && c <= '9')
                {
                    sb.Append((char)('\u0660' + (c - '0')));
                    continue;
                }
                if (!isolatedForm.ContainsKey(c))
                {
                    sb.Append(c);
                    continue;
                }

                int prev = Neighbour(line, i, -1);
                int next = Neighbour(line, i, 1);
                bool joinsPrev = formCount[c] > 1 && prev >= 0 && JoinsForward(line[prev]);
                char ligature;
                if (c == Lam && next >= 0 && LamAlef.TryGetValue(line[next], out ligature))
                {
                    sb.Append(joinsPrev ? (char)(ligature + 1) : ligature);
                    for (int j = i + 1; j < next && showTashkeel; j++)
                        sb.Append(line[j]);
                    i = next;
                    continue;
                }
                bool joinsNext = formCount[c] == 4 && next >= 0 && JoinsBackward(line[next]);
                int form = joinsPrev ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0);
                sb.Append((char)(isolatedForm[c] + form));
            }
            return sb.ToString();
        }

        // Reverses a line that holds right-to-left letters; a run from one Latin letter or digit to
        // the last one before the next right-to-left letter keeps its own order, and brackets
        // outside such runs are mirrored. Lines without right-to-left letters stay as they are.
        static string Reorder(string line)
        {
            bool hasRtl = false;
            foreach (char c in line)
                hasRtl |= IsRtl(c);
            if (!hasRtl)
                return line;

            var units = new List<string>();
            int start = 0;
            while (start < line.Length)
            {
                int end = start + 1;
                if (IsLtr(line[start]))
                {
                    for (int j = end; j < line.Length && !IsRtl(line[j]); j++)
                        if (IsLtr(line[j]))
                            end = j + 1;
                    units.Add(line.Substring(start, end - start));
                }
                else
                {
                    while (end < line.Length && IsTashkeel(line[end]))
                        end++;
                    units.Add(Mirror(line[start]) + line.Substring(start + 1, end - start - 1));
                }
                start = end;
            }
            units.Reverse();
            return string.Concat(units);
        }

        // Index of the nearest character before (step -1) or after (step 1) i that is not tashkeel.
        static int Neighbour(string line, int i, int step)
        {
            for (int j = i + step; j >= 0 && j < line.Length; j += step)
                if (!IsTashkeel(line[j]))
                    return j;
            return -1;
        }

        static bool JoinsForward(char c)
        {
            int count;
            return c == Tatweel || (formCount.TryGetValue(c, out count) && count == 4);
        }

        static bool JoinsBackward(char c)
        {
            int count;
            return c == Tatweel || (formCount.TryGetValue(c, out count) && count > 1);
        }

        static bool IsTashkeel(char c)
        {
            return c >= '\u064B' && c <= '\u0652';
        }

        static bool IsRtl(char c)
        {
            bool rtlBlock = (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF')
                || (c >= '\uFE70' && c <= '\uFEFF');
            return rtlBlock && char.IsLetter(c);
        }

        static bool IsLtr(char c)
        {
            return char.IsLetterOrDigit(c) && !IsRtl(c);
        }

        static char Mirror(char c)
        {
            int i = Mirrored.IndexOf(c);
            return i < 0 ? c : Mirrored[i ^ 1];
        }
    }
}
