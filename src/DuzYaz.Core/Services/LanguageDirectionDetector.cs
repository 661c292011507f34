/*
 * Chooses a conversion direction by converting the text both ways between the two configured
 * layouts and scoring each candidate with heuristic Azerbaijani and English scores. The two
 * layouts are resolved once in the constructor and reused by every Detect call; the converter is
 * used only to produce candidates, whose text is then discarded. Scoring combines letter counts,
 * small word lists, Azerbaijani suffixes and a penalty for punctuation wedged between letters,
 * with Tokenize and AzLower feeding the word checks.
 */
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;
using DuzYaz.LayoutEngine;

namespace DuzYaz.Core.Services;

/// <summary>
/// Decides conversion direction for selected text.
///
/// Strategy: try both layout conversions (EN→AZ and AZ→EN) and score the candidates
/// against weighted dictionaries of everyday Azerbaijani and English words.
/// A direction wins only if its result scores clearly higher than the original text
/// and higher than the other candidate; otherwise no conversion is made.
/// Decisions are deterministic and offline.
/// </summary>
public sealed class LanguageDirectionDetector : ILanguageDirectionDetector
{
    /// <summary>
    /// A candidate must beat the original text's best score by at least this much, e.g. an original
    /// score of 6 needs a candidate scoring 10 or more.
    /// </summary>
    private const int DecisionMargin = 4;

    private const string AzSpecificLetters = "əıöüğçşƏİÖÜĞÇŞ";

    private static readonly string[] AzSuffixes =
        { "lar", "lər", "dır", "dir", "dur", "dür", "ır", "ir", "ur", "ür", "ım", "im", "um", "üm",
          "ın", "in", "un", "ün", "dan", "dən", "da", "də", "ki", "çı", "çi", "çu", "çü", "maq", "mək", "əm", "am" };

    private static readonly HashSet<string> AzWords = new(StringComparer.Ordinal)
    {
        "mən", "mənim", "sən", "sənin", "biz", "bizim", "siz", "sizin", "o", "onun", "bu", "bunu",
        "bir", "iki", "üç", "dörd", "beş", "altı", "yeddi", "səkkiz", "doqquz", "on",
        "və", "ki", "da", "də", "nə", "hə", "yox", "bəli", "salam", "sağol", "necə", "necəsən",
        "yaxşı", "pis", "çox", "az", "var", "yoxdur", "adım", "adı", "gəl", "get", "gedirəm",
        "gəlirəm", "istəyirəm", "olar", "olmaz", "indi", "sonra", "bura", "ora", "hara", "niyə",
        "kim", "nədir", "üçün", "ilə", "amma", "ancaq", "gün", "gecə", "sabah", "axşam", "ev",
        "evə", "işə", "iş", "su", "mənə", "sənə", "ona", "bizə", "sizə", "onlara", "deyil",
        "edirəm", "edir", "elə"
    };

    private static readonly HashSet<string> EnWords = new(StringComparer.Ordinal)
    {
        "i", "a", "the", "and", "you", "are", "is", "am", "was", "were", "what", "who", "how",
        "why", "when", "where", "this", "that", "with", "for", "not", "no", "yes", "have", "has",
        "had", "will", "can", "could", "would", "hello", "hi", "hey", "ok", "okay", "please",
        "thanks", "thank", "sorry", "good", "bad", "nice", "love", "like", "want", "need", "know",
        "think", "see", "go", "get", "make", "time", "day", "today", "now", "here", "there", "my",
        "your", "me", "we", "they", "he", "she", "it", "of", "to", "in", "on", "at", "by", "from",
        "up", "down", "out", "about", "do", "does", "did"
    };

    private readonly IKeyboardLayoutConverter _converter;
    private readonly KeyboardLayout _english;
    private readonly KeyboardLayout _azerbaijani;

    public LanguageDirectionDetector(
        IKeyboardLayoutConverter converter,
        LayoutRegistry registry,
        LanguageSettings languages)
    {
        _converter = converter;
        _english = registry.Get(languages.EnglishLayoutId);
        _azerbaijani = registry.Get(languages.AzerbaijaniLayoutId);
    }

    public ConversionDirection Detect(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return ConversionDirection.None;

        var toAz = _converter.Convert(text, _english, _azerbaijani).Text;
        var toEn = _converter.Convert(text, _azerbaijani, _english).Text;

        // The original is scored as the better of its two language scores, so text that already
        // reads well in either language blocks conversion.
        var original = Math.Max(AzerbaijaniScore(text), EnglishScore(text));
        var azResult = AzerbaijaniScore(toAz);
        var enResult = EnglishScore(toEn);

        // Equal candidate scores satisfy neither strict comparison, so a tie yields None.
        if (azResult >= original + DecisionMargin && azResult > enResult)
            return ConversionDirection.EnToAz;

        if (enResult >= original + DecisionMargin && enResult > azResult)
            return ConversionDirection.AzToEn;

        return ConversionDirection.None;
    }

    /// <summary>
    /// Adds 2 per Azerbaijani-specific letter, 6 per listed word, otherwise 2 for a known suffix,
    /// and subtracts 2 per mid-word symbol; e.g. "evlər" gets 2 for 'ə' plus 2 for "lər", totalling
    /// 4.
    /// </summary>
    private static int AzerbaijaniScore(string text)
    {
        var score = 0;

        foreach (var ch in text)
            if (AzSpecificLetters.Contains(ch)) score += 2;

        foreach (var word in Tokenize(text))
        {
            var lower = AzLower(word);
            if (AzWords.Contains(lower)) { score += 6; continue; }

            foreach (var suffix in AzSuffixes)
            {
                // The word must be at least two letters longer than the suffix, so short words
                // such as "ir" or "dir" get no suffix points; only the first matching suffix
                // counts.
                if (lower.Length > suffix.Length + 1 && lower.EndsWith(suffix, StringComparison.Ordinal))
                {
                    score += 2;
                    break;
                }
            }
        }

        score -= CountMidWordSymbols(text) * 2;
        return score;
    }

    /// <summary>
    /// Subtracts 3 per Azerbaijani-specific letter and 1 per mid-word symbol, and adds 6 per listed
    /// word after invariant lowercasing, so "Hello there" scores 12.
    /// </summary>
    private static int EnglishScore(string text)
    {
        var score = 0;

        foreach (var ch in text)
            if (AzSpecificLetters.Contains(ch)) score -= 3;

        foreach (var word in Tokenize(text))
        {
            var lower = word.ToLowerInvariant();
            if (EnWords.Contains(lower)) score += 6;
        }

        score -= CountMidWordSymbols(text);
        return score;
    }

    /// <summary>
    /// Splits on any non-letter, so digits and apostrophes break words: "don't" yields "don" and
    /// "t"; text with no letters yields nothing.
    /// </summary>
    private static IEnumerable<string> Tokenize(string text)
    {
        var current = new List<char>();
        foreach (var ch in text)
        {
            if (char.IsLetter(ch)) current.Add(ch);
            else if (current.Count > 0)
            {
                yield return new string(current.ToArray());
                current.Clear();
            }
        }
        if (current.Count > 0) yield return new string(current.ToArray());
    }

    /// <summary>Counts layout punctuation characters that sit between two letters.</summary>
    private static int CountMidWordSymbols(string text)
    {
        var count = 0;
        // The first and last characters lack a neighbor on one side and are skipped, so text
        // shorter than three characters counts 0; "sa;lam" counts 1.
        for (var i = 1; i < text.Length - 1; i++)
        {
            var ch = text[i];
            if (ch is '\'' or ';' or '[' or ']' or '{' or '}' &&
                char.IsLetter(text[i - 1]) && char.IsLetter(text[i + 1]))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Maps 'I' to dotless 'ı' and 'İ' to 'i' before lowercasing the rest invariantly, so "İŞ"
    /// becomes "iş" and matches the word list.
    /// </summary>
    private static string AzLower(string word)
    {
        var chars = new char[word.Length];
        for (var i = 0; i < word.Length; i++)
        {
            chars[i] = word[i] switch
            {
                'I' => 'ı',
                'İ' => 'i',
                var c => char.ToLowerInvariant(c)
            };
        }
        return new string(chars);
    }
}
