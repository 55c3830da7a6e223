using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipArrowShake : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IEShake_win());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator IEShake_win()
    {
        int cnt = 1;

        while (true)
        {
            // Steps 1-20 raise the arrow 0.005 each (0.1 total) and 21-40 lower it back. Step 41
            // only resets, so one cycle is 41 ticks.
            if (cnt <= 20) this.transform.position += new Vector3(0f, 0.005f);
            else if (cnt > 20 && cnt <= 40) this.transform.position -= new Vector3(0f, 0.005f);
            else cnt = 0;
            cnt++;
            yield return new WaitForSeconds(0.015f);
        }
    }
}
