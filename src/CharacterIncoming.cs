/*
 * Shows an incoming character with an animation pose and a short dialog made only of symbols.
 * StartSpeak sets one animator flag that matches the type and mirrors the character for Chitler.
 * It then starts Speaking, which types five random symbols and ends with "?" or "!".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterIncoming : MonoBehaviour {

    public Text DialogText;

    private string[] mCharacters = { "@", "#", "%", "$", "&", "*" };
    public GameObject Character;

    private Animator mAnimator;

    public void StartSpeak(IncomingType type) {
        if (mAnimator == null) {
            mAnimator = Character.GetComponent<Animator>();
        }

        mAnimator.SetBool("Angry", false);
        mAnimator.SetBool("Speak", false);
        mAnimator.SetBool("Boss", false);
        // A type not listed here leaves all three flags false and keeps the current scale.
        switch (type) {
            case IncomingType.Chitler:
                mAnimator.SetBool("Boss", true);
                Vector3 scale = new Vector3(-1, 1, 1);
                gameObject.transform.localScale = scale;
                DialogText.gameObject.transform.localScale = scale;
                break;
            case IncomingType.AngrySoldier:
                mAnimator.SetBool("Angry", true);
                gameObject.transform.localScale = Vector3.one;
                DialogText.gameObject.transform.localScale = Vector3.one;
                break;
            case IncomingType.SpeakSoldier:
                mAnimator.SetBool("Speak", true);

                gameObject.transform.localScale = Vector3.one;
                DialogText.gameObject.transform.localScale = Vector3.one;
                break;

        }
        StartCoroutine(Speaking());
    }

    private IEnumerator Speaking() {
        DialogText.text = string.Empty;

        // Realtime waits keep the typing going even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.2f);

        while (DialogText.text.Length < 5) {
            // One symbol is added every 0.1 seconds until the text holds five, which takes about
            // half a second after the first 0.2 second delay.
            DialogText.text += mCharacters[UnityEngine.Random.Range(0, mCharacters.Length)];
            yield return new WaitForSecondsRealtime(0.1f);
        }

        // The integer Random.Range excludes its upper bound, so 0 or 1 is chosen with equal odds.
        DialogText.text += UnityEngine.Random.Range(0, 2) == 0 ? "?" : "!";
    }
}
