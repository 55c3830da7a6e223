/*
 * Bobs the object vertically with coroutines. Awake starts a loop that moves only while Shake is
 * true. onWin starts a quicker, smaller bob that runs alongside it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class walkShake : MonoBehaviour
{
    public bool Shake;
    public float ShakeFactor = 1f;

    void Awake()
    {
        StartCoroutine(IEShake());
    }

    public IEnumerator IEShake()
    {
        int cnt = 1;

        while (true)
        {
            if (Shake)
            {
                // Each step moves 0.01 × ShakeFactor: steps 1–20 rise, 21–40 fall, and step 41
                // only resets cnt, so each cycle ends where it began.
                if (cnt <= 20) this.transform.position += new Vector3(0f, 0.01f * ShakeFactor);
                else if (cnt > 20 && cnt <= 40) this.transform.position -= new Vector3(0f, 0.01f * ShakeFactor);
                else cnt = 0;
                cnt++;

            }
            yield return new WaitForSeconds(0.008f);
        }
    }


    public void onWin()
    {
        StartCoroutine(IEShake_win());
    }

    public IEnumerator IEShake_win()
    {
        int cnt = 1;

        while (true)
        {
            // Half the cycle of IEShake: 10 steps up, then 10 down.
            if (cnt <= 10) this.transform.position += new Vector3(0f, 0.01f * ShakeFactor);
            else if (cnt > 10 && cnt <= 20) this.transform.position -= new Vector3(0f, 0.01f * ShakeFactor);
            else cnt = 0;
            cnt++;
            yield return new WaitForSeconds(0.007f);
        }

    }


}
