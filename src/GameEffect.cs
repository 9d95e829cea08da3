/*
 * Shows the effect object for a given number of seconds, turning each listed child on at random,
 * then hides it from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameEffect : MonoBehaviour
{
    public GameObject[] randomObject;

    public void Show(float time)
    {
        foreach (GameObject child in randomObject)
        {
            // The integer Range excludes 5, so it yields 0 to 4 and each child shows with
            // one-in-five odds.
            child.SetActive(Random.Range(0, 5) == 0 ? true : false);
        }
        gameObject.SetActive(true);
        StartCoroutine(Showing(time));

    }

    IEnumerator Showing(float time)
    {
        yield return new WaitForSeconds(time);
        DontShow();
    }

    public void DontShow()
    {
        gameObject.SetActive(false);
    }
}
