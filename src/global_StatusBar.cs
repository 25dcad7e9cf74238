/*
 * Keeps a status text across scene loads and types messages into it one character every delayTime
 * seconds, playing keyPress for each character; a new PrintTheText call cancels any message still
 * being typed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class global_StatusBar : MonoBehaviour 
{
    public Text txt;
    public AudioClip keyPress;
    public AudioSource audioSource;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);        
    }

    public void PrintTheText(string printThis, float delayTime)
    {
        StopAllCoroutines();

        if (txt != null)
        {
            StartCoroutine(TypeTheText(printThis, delayTime));
        }
    }

    public IEnumerator TypeTheText(string printThis, float delayTime)
    {
        txt.text = null;
         
        for (int i = 0; i < printThis.Length; i++)
        {
            // Each character waits before it appears, so a 10-character message with delayTime 0.1
            // takes one second.
            yield return new WaitForSeconds(delayTime);
            txt.text = txt.text + printThis[i];
            audioSource.PlayOneShot(keyPress);
        }
    }
}
