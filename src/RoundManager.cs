using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton round clock: counts down from the time the tutorial chose; at 0 the boy wins. A
/// round's end records the winner, bobs the winner and goes back to the title after a pause.
/// </summary>
public class RoundManager : MonoBehaviour
{
    public static RoundManager Instance;
    [SerializeField][Range(0f, 10f)] protected float endPauseDuration = 3f;
    protected float leftSeconds;
    protected bool ended;
    public int LeftTime => Mathf.CeilToInt(leftSeconds);//whole seconds

    private void Awake()
    {
        Instance = this;
        leftSeconds = GlobalData.IngameTime;
    }

    private void Update()
    {
        if (ended)
        {
            return;
        }
        int shownTime = LeftTime;
        leftSeconds = Mathf.Max(0f, leftSeconds - Time.deltaTime);
        if (LeftTime != shownTime)
        {
            UIManager.instance.updateTimeText();
        }
        if (LeftTime == 0)
        {
            EndRound(GlobalData.Winner.Boy);
        }
    }

    public void EndRound(GlobalData.Winner winner)
    {
        if (ended)
        {
            return;
        }
        ended = true;
        GlobalData.SetWinner(winner);
        PlayerBase winnerPlayer = winner == GlobalData.Winner.Boy ? Main.Inst.PlayerBoy : Main.Inst.PlayerEvil;
        winnerPlayer.GetComponentInChildren<walkShake>().onWin();
        StartCoroutine(BackToTitle());
    }

    protected IEnumerator BackToTitle()
    {
        yield return new WaitForSeconds(endPauseDuration);
        SceneManager.LoadScene("Title");
    }

    public void OnBeginLaugh()
    {
        UIManager.instance.OnBeginLaugh();
        SoundManager.instance.playTransform();
    }
}
