/*
 * Singleton for the in-game HUD. The happiness slider shows PlayerEvil's happyProgress, the time
 * text shows RoundManager's time left or END, and the laugh event is passed on to the transforming
 * UI. Other code pushes each refresh, as PlayerEvil does after a toy is finished.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public TransformingUIController transformingUIController;

    public Slider monsterHappySlider;

    public Text timeText;

    private void Awake()  {
        instance = this;
        // This early refresh needs Main.Inst.PlayerEvil to be available already during Awake;
        // Start repeats it after all objects have run Awake.
        updateHappinessUI();
    }
    void Start()
    {
        updateHappinessUI();
        updateTimeText();
    }

    public void updateHappinessUI() {
        monsterHappySlider.value = Main.Inst.PlayerEvil.happyProgress;
    }

    public void updateTimeText() {
        // Only a value of exactly 0 shows END.
        if(RoundManager.Instance.LeftTime == 0) {
            timeText.text = "END";
        }else  {
            timeText.text = "" + RoundManager.Instance.LeftTime;
        }
    }
    public void OnBeginLaugh()
    {
        transformingUIController.onLaughBegin();
    }
}
