/*
 * Makes a UI Text appear typed out: Awake stores the authored text and empties the component, then
 * a coroutine waits and appends one character per waitAfterEachCharacter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class MyTypeWriterEffect : MonoBehaviour
{
    Text textComponent;
    string textToWrite;
    public float waitBeforeStartTyping, waitAfterEachCharacter;

    private void Awake()
    {
        //sets variables
        textComponent = GetComponent<Text>();
        textToWrite = textComponent.text;
        textComponent.text = string.Empty;

        // The coroutine is started by name, so this string must match the method name StartTyping.
        StartCoroutine("StartTyping");
    }

    IEnumerator StartTyping()
    {
        //waits for few seconds before typing
        yield return new WaitForSeconds(waitBeforeStartTyping);

        //goes through the text one character at a time
        foreach (char _character in textToWrite.ToCharArray())
        {
            textComponent.text += _character;
            yield return new WaitForSeconds(waitAfterEachCharacter);
        }
    }
}
