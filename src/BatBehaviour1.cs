/*
 * Fires a wave from the bat's position on Space once a cooldown has elapsed, and shows EyeUI only
 * while a shot is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatBehaviour1 : MonoBehaviour
{
    public GameObject wavePrefab;
    public GameObject waveInnerPrefab;
    public float timer;
    public float _LimitTimer;
    public bool CanShot;
    public GameObject EyeUI;
    // Start is called before the first frame update
    void Start()
    {
        // Starting at 3 makes the first shot available immediately whenever _LimitTimer is 3 or
        // less.
        timer = 3;
        EyeUI.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (timer >= _LimitTimer)
            {
                StartCoroutine(CoroutineWave());
                timer = 0;
                CanShot = false;
                // EyeUI is hidden here and turned back on only after timer climbs back to
                // _LimitTimer.
                EyeUI.SetActive(false);
            }    
        }
        if (timer >= _LimitTimer)
        {
            CanShot = true;
            EyeUI.SetActive(true);
        }
    }

    IEnumerator CoroutineWave()
    {
        // The zero-second wait still suspends the coroutine, so the wave appears on a later frame
        // than the key press.
        yield return new WaitForSeconds(0f);
        Instantiate(wavePrefab, transform.position, transform.rotation);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(0.5f);
    } 
}
