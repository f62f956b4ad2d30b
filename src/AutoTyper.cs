/*
 * Types a string into a UI Text one character at a time and plays the text object's AudioSource
 * for each letter. Start copies the inspector text, clears the field, and hands the copy to Typer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoTyper : MonoBehaviour
{
    public Text textBox;

    [TextArea]
    public string text;

    // Use this for initialization
    void Start()
    {
        if (text == string.Empty)
        {
            StartCoroutine(Typer(text, textBox));
        }
        else
        {
            string _newText = text;
            text = string.Empty;
            StartCoroutine(Typer(_newText, textBox));
        }
    }

    public IEnumerator Typer(string instruction, Text textBox)
    {
        yield return new WaitForSeconds(0.04f);

        // Letters come every 0.04 seconds, so 50 characters take about 2 seconds; they are added
        // to whatever the Text already shows.
        foreach (char _letterStored in instruction)
        {
            textBox.GetComponent<AudioSource>().Play();
            textBox.text += _letterStored;
            yield return new WaitForSeconds(0.04f);
        }
    }
}
