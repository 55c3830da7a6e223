/*
 * Title screen controller: on load it shows the winner banner for the previous round. Starting the
 * game hides the menu, shows the escape tip and opens the CG after 0.75 s. Escape, keypad Enter
 * and Space all act as a click on the start button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour
{
    [SerializeField] protected GameObject faceGo;//for animation to gradually appear
    [SerializeField] protected GameObject uiGo;
    [SerializeField] protected GameObject cgGo;
    [SerializeField] protected GameObject winnerGo;//title with the text indicating winner
    [SerializeField] protected GameObject winnerBoyGo;
    [SerializeField] protected GameObject winnerEvilGo;

    private bool Started;
    public Button StartButton;

    public GameObject escapeTip;
    private void Awake()
    {
        // Shows the last round's winner, if any.
        winnerGo.SetActive(GlobalData.LastWinner != GlobalData.Winner.None);
        winnerBoyGo.SetActive(GlobalData.LastWinner == GlobalData.Winner.Boy);
        winnerEvilGo.SetActive(GlobalData.LastWinner == GlobalData.Winner.Evil);
    }
    public void GameStart()
    {
        Started = true;
        escapeTip.SetActive(true);
        StartCoroutine(ShowCg());
        uiGo.SetActive(false);
    }
    protected IEnumerator ShowCg()
    {
        var waitTime = new WaitForSeconds(0.75f);
        yield return waitTime;
        cgGo.SetActive(true);
        yield return null;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space))
        {
            // Invokes the button's onClick listeners directly, so these keys do exactly what a
            // click does.
            StartButton.onClick.Invoke();
        }
    }
}
