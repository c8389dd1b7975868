/*
 * Runs a timed jump game in which the player jumps, by touch or by tilting the device, as close as
 * possible to the end of a countdown. jmode steps through these stages: waiting for tutoOK, a
 * one-second pause, a three-second countdown, open play, scoring, and a three-second result, after
 * which NextScene loads. jwait times each stage. Score and OK/Great flags go into GlobalWork's
 * static fields, which Start resets.
 */
using UnityEngine;

public class JumpMain : MonoBehaviour
{
    public bool touchPlay = false;		//タッチでプレイ有効
	public PackedSprite cdown;
    private int jmode = 0;
	public float time2point = 4000;

	public GameObject tuto;
	public GameObject pepo1;
	public GameObject pepo2;
	public GameObject pepo3;

    public AudioClip CountSE321;
	public AudioClip CountSE0;
	public AudioClip JumpSE0;
    private int secount = 0;

	public Number33_4 scoreBoad;
	public string NextScene = "ShakeScene";

	public GameObject okpref;
	public GameObject grpref;
	public Vector3 OkGrPos = new Vector3(40, -300);
	public SplashLing splashLing;


	private float jwait = 99;



    void Start()
    {
        GlobalWork.OKCount = 0;
        GlobalWork.GreatCount = 0;
        GlobalWork.Score = 0;

		Vector3 pos = tuto.transform.position;
		pos.x = 0;
		tuto.transform.position = pos;

        jmode = 0;
        secount = 0;
    }

	/// <summary>
	/// A sideways acceleration below -1.2 counts as a jump; it is checked every frame whether or
	/// not touch play is on.
	/// </summary>
	void AccsCheck()
	{
		if(Input.acceleration.x < -1.2f) {
			trgInput();
		}
	}
	void trgInput()
	{
		// Jumps count only during the countdown (mode 2) or after it (mode 3). Moving to mode 4
		// makes later calls do nothing, so one gesture scores once.
		if(jmode == 2 || jmode == 3) {
			jmode = 4;
			audio.PlayOneShot(JumpSE0);
			iPhoneUtils.Vibrate();
			pepo1.GetComponent<uzomuzo>().Jump();
			pepo2.GetComponent<uzomuzo>().Jump();
			pepo3.GetComponent<uzomuzo>().Jump();
		}
	}

    void Update()
    {
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();

		if(touchPlay && (Input.GetMouseButton(0))) {
			trgInput();
		}
		AccsCheck();
	
        switch (jmode) {
        case 0:
            break;
        case 1:
            jwait -= Time.deltaTime;
            if (jwait <= 0) {
				jmode++;
				cdown.Hide(false);
				cdown.PlayAnim(0);
				jwait = 3;
			}
			break;
        case 2:
            jwait -= Time.deltaTime;
            if (jwait <= 0) {
				jmode++;
			}
			break;
        case 3:
            jwait -= Time.deltaTime;
            // If no jump comes within ten seconds after zero, scoring still runs, and the large
            // |jwait| drives points to 0.
            if (jwait < -10) {
				jmode++;
			}
			break;
        case 4:
        print("Time = " + jwait.ToString());
	    float scr = 1.0f;
            if (bumpControl.connectCount == 1) {
			    scr = 2.0f;
		 	    }
				else if (bumpControl.connectCount >= 2) {
		    scr = 3.0f;
			}
        print(gw.RANK_S);
        // jwait here is the time left on the countdown: positive if the jump was early, negative
        // if late, and Abs penalises both alike. Example: RANK_S 100, late by 0.005 s, time2point
        // 4000, one connection: (100 + 40 - 20) * 2 = 240, which is above RANK_S, so a Great.
        float points = (gw.RANK_S + 40 - Mathf.Abs(jwait) * time2point) * scr;
			if (points <0) {
				points = 0;
			}
			GlobalWork.Score = (int)points;
            if (points > gw.RANK_S) {
				GlobalWork.GreatCount = 1;
			}
			else if (points > 0) {
				GlobalWork.OKCount = 1;
			}

			jmode++;
			jwait = 3;
			break;
		case 5:
			// True only in the frame where the result timer crosses 2, so the OK or Great effect
			// spawns once, one second after scoring.
			if( jwait > 2 && jwait-Time.deltaTime <= 2) {
				if( GlobalWork.Score > gw.RANK_S) {
					splashLing.splash = true;
					Instantiate(grpref, OkGrPos, Quaternion.identity);
				}
				else if( GlobalWork.Score > 0) {
					Instantiate(okpref, OkGrPos, Quaternion.identity);
				}
			}
            jwait -= Time.deltaTime;
            if (jwait <= 0) {
				// jmode becomes 6, which no case handles, so the scene load is requested only
				// once.
				jmode++;
				Application.LoadLevel(NextScene);
			}
			break;

		}

        // Countdown sounds play as jwait drops below 3, 2 and 1, then a different sound plays
        // below 0; secount keeps each to a single play.
        if (jmode >= 2 && jmode < 5) {
            if (secount == 0 && jwait < 3)	{
                audio.PlayOneShot(CountSE321);
                secount++;
            }
            else if (secount == 1 && jwait < 2) {
                audio.PlayOneShot(CountSE321);
                secount++;
            }
            else if (secount == 2 && jwait < 1) {
                audio.PlayOneShot(CountSE321);
                secount++;
            }
            else if (secount == 3 && jwait < 0) {
                audio.PlayOneShot(CountSE0);
                secount++;
            }
        }

		if( scoreBoad != null) {
			scoreBoad.Score = GlobalWork.Score;
		}
    }

	/// <summary>
	/// Only the first call has any effect: it moves the tutorial to x = 512 and starts the
	/// one-second pause before the countdown.
	/// </summary>
	public void tutoOK()
	{
		if( jmode == 0) {
			jmode = 1;
			jwait = 1;

			Vector3 _pos = tuto.transform.position;
			_pos.x = 512;
			tuto.transform.position = _pos;
		}
	}
}
