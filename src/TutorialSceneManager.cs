/*
 * Checks the number keys each frame. Keys 1, 2 and 3 store an in-game time of 90, 120 or 150 in
 * GlobalData, then load the Dev_Alvelio scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialSceneManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void Update()
    {
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{

            // The time is stored before the scene load is requested.
            GlobalData.SetIngameTime(90);
            SceneManager.LoadScene("Dev_Alvelio");

        }
        // These are separate ifs, not else-ifs: if several keys go down in one frame, each runs
        // and the highest key's time is kept.
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GlobalData.SetIngameTime(120);
            SceneManager.LoadScene("Dev_Alvelio");
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            GlobalData.SetIngameTime(150);
            SceneManager.LoadScene("Dev_Alvelio");
        }
    }
}
