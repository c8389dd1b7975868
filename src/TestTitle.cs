/*
 * Shows the stored great and OK counts on a title screen and keeps a two-state toggle button in
 * step with the static RhythmMain.RhythmInd flag. Start copies the flag into the toggle. TgrOff
 * and GamePlay copy the toggle back, and GamePlay then vibrates and loads the scene named by
 * NextScene.
 */
using UnityEngine;

public class TestTitle : MonoBehaviour {
    public SpriteText greatText;
    public SpriteText okText;

    public UIStateToggleBtn tbtn;

    int keyWait;

    // Use this for initialization
    public string NextScene = "RhythmScene";
    void Start()
    {
        if (greatText != null)
        {
            greatText.Text = "Great Count = " + GlobalWork.GreatCount;
        }
        if (okText != null)
        {
            okText.Text = "OK Count = " + GlobalWork.OKCount;
        }

        // Flag false maps to toggle state 0 and true to state 1, the same mapping TgrOff and
        // GamePlay read back.
        if (RhythmMain.RhythmInd == false)
        {
            tbtn.SetToggleState(0);
        }else{   
            tbtn.SetToggleState(1);
        }
        keyWait = 30;
    }

    // Update is called once per frame
    void Update()
    {
        if (keyWait <= 0)
        {
        }
        else {
            keyWait--;
        }
    }

    public void TgrOff()
    {
        print("tgr : " + tbtn.StateNum);
        if (tbtn.StateNum == 0)
        {
            RhythmMain.RhythmInd = false;
        }else{
            RhythmMain.RhythmInd = true;
        }
    }

    public void GamePlay()
    {
        // Any state other than 0 counts as true, so a third toggle state would also turn the flag
        // on.
        if (tbtn.StateNum == 0)
        {
            RhythmMain.RhythmInd = false;
        }else{
            RhythmMain.RhythmInd = true;
        }
        iPhoneUtils.Vibrate();
        Application.LoadLevel(NextScene);
    }
}
