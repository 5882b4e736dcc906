/*
 * Shows a rotating loading hint. ShowHints picks the next index in order or at random, waits 3
 * seconds, shows that hint, and then starts itself again by name, so it repeats until stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class hintLoading : MonoBehaviour
{
    public string[] hints;
    public GameObject hint_text;
    public int hintsIndex;
    public bool isLinear = false;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    public IEnumerator ShowHints()
    {
        // In linear mode the index moves past the end in steps. For example, with three hints,
        // index 2 becomes 3: nothing new is shown, the index resets to −1, and the next pass shows
        // hint 0. Random.Range with int arguments excludes hints.Length.
        if(isLinear)
        hintsIndex++;
        else
            hintsIndex = Random.Range(0, hints.Length);
        // While the game is paused with timeScale 0, real-time waiting keeps hints changing.
        if(Time.timeScale==0)
        yield return new WaitForSecondsRealtime(3);
        else
            yield return new WaitForSeconds(3);
        if (hintsIndex < hints.Length)
        {
            hint_text.GetComponent<Text>().text = hints[hintsIndex];
        }
        else
            hintsIndex = -1;
        StartCoroutine("ShowHints");

    }
}
