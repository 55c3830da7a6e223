/*
 * Loads the scene named sceneName: EnterGame loads it asynchronously, and holding Escape loads it
 * directly, once for each frame the key is held.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class TitleCg : MonoBehaviour
{
    [SerializeField] protected string sceneName = "";

    public void EnterGame()
    {
        SceneManager.LoadSceneAsync(sceneName);
    }

    private void Update() {
        if (Input.GetKey(KeyCode.Escape)) {
            SceneManager.LoadScene(sceneName);
        }
    }
}
