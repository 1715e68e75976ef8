// Stand-in for I2 Localization's I2.Loc.HindiFixer: for renderers without Devanagari shaping it moves each
// short-i vowel sign (U+093F), which is stored after its consonant cluster, in front of that cluster, where it
// is drawn. Text without it comes back unchanged (the project's RTLFixer then goes on with the RTL pass).
using System.Text;

namespace I2.Loc
{
    public static class HindiFixer
    {
        const char ShortI = '\u093F', Virama = '\u094D', Nukta = '\u093C';

        static bool IsConsonant(char c) { return (c >= '\u0915' && c <= '\u0939') || (c >= '\u0958' && c <= '\u095F'); }

        public static string Fix(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf(ShortI) < 0) return text;
            var sb = new StringBuilder(text);
            for (int i = 1; i < sb.Length; i++)
            {
                if (sb[i] != ShortI) continue;
                // Walk back over the cluster: consonant (nukta) (virama consonant (nukta))*.
                int s = i - 1;
                if (sb[s] == Nukta && s > 0) s--;
                if (!IsConsonant(sb[s])) continue;
                while (s >= 2 && sb[s - 1] == Virama && (IsConsonant(sb[s - 2]) || (sb[s - 2] == Nukta && s >= 3 && IsConsonant(sb[s - 3]))))
                    s -= sb[s - 2] == Nukta ? 3 : 2;
                sb.Remove(i, 1);
                sb.Insert(s, ShortI);
            }
            return sb.ToString();
        }
    }
}
