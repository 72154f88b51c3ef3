/*
 * Capitalizes the first letter of each space-separated word, but keeps two-letter words that start
 * with a lowercase vowel in lowercase. Start logs the result for a fixed sentence.
 */
using UnityEngine;

public class UpperCaseSentence : MonoBehaviour
{
    private string Sentence;

    private string updatedSentence;

    private string finalString;

    private void Start()
    {
        Sentence = "alex example";
        print(FirstLetterUpperCaseSentence(Sentence));
    }

    private void Update()
    {
    }

    public string FirstLetterUpperCaseSentence(string wholeWord)
    {
        // Splitting on single spaces keeps empty words for repeated spaces, and every word, the
        // last included, is followed by a space, so "an apple" returns "an Apple " with a trailing
        // space.
        string[] words = wholeWord.Split(' ');
        finalString = string.Empty;
        for (int i = 0; i < words.Length; i++)
        {
            updatedSentence = FirstLetterCapital(words[i]);
            finalString = finalString + updatedSentence + " ";
        }
        return finalString;
    }

    public string FirstLetterCapital(string word)
    {
        char[] letters = word.ToCharArray();
        // Two-letter words starting with a lowercase vowel stay lowercase; all other words,
        // including one-letter ones, get an uppercase first letter. An empty word stays empty.
        if (letters.Length == 2)
        {
            if (letters[0] == 'a' || letters[0] == 'e' || letters[0] == 'i' || letters[0] == 'o' || letters[0] == 'u')
            {
                letters[0] = char.ToLower(letters[0]);
            }
            else
            {
                letters[0] = char.ToUpper(letters[0]);
            }
        }
        else if (letters.Length == 1)
        {
            letters[0] = char.ToUpper(letters[0]);
        }
        else if (letters.Length > 2)
        {
            letters[0] = char.ToUpper(letters[0]);
        }
        return new string(letters);
    }
}
