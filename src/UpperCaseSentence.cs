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
        string[] array = wholeWord.Split(' ');
        finalString = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            updatedSentence = FirstLetterCapital(array[i]);
            // Each word gets a trailing space, so the result always ends with one space.
            finalString = finalString + updatedSentence + " ";
        }
        return finalString;
    }

    public string FirstLetterCapital(string name)
    {
        char[] array = name.ToCharArray();
        // Two-letter words starting with a lowercase vowel stay lowercase; all other words,
        // including one-letter ones, get an uppercase first letter. An empty word stays empty.
        if (array.Length == 2)
        {
            if (array[0] == 'a' || array[0] == 'e' || array[0] == 'i' || array[0] == 'o' || array[0] == 'u')
            {
                array[0] = char.ToLower(array[0]);
            }
            else
            {
                array[0] = char.ToUpper(array[0]);
            }
        }
        else if (array.Length == 1)
        {
            array[0] = char.ToUpper(array[0]);
        }
        else if (array.Length > 2)
        {
            array[0] = char.ToUpper(array[0]);
        }
        return new string(array);
    }
}
