/*
 * Shows a finished game's result. Start picks header and rank animations from GAME_ID and the
 * static GlobalWork scores, hands the scores to the number displays, and moves newRecord into view
 * on a new high score. Update then waits for shaking before loading NextScene.
 */
using UnityEngine;

public class ShakeMain : MonoBehaviour {

	public string NextScene = "DrinkScene";
	public AudioClip ResultSource;

	public Number44_4 score;
	public Number27_2 great;
	public Number27_2 okscr;
	public PackedSprite rank;
	public GameObject newRecord;

	public bool touchDebug = false;
	public int ShakeCount = 10;
	private int ShakeCounter = 0;

	public PackedSprite header;
	// Use this for initialization
	void Start () {
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		// GAME_ID is a string and must parse as an integer, or Start throws.
		if(int.Parse(g_work.GAME_ID) == 8) {
			header.PlayAnim(2);
		} else if(int.Parse(g_work.GAME_ID) == 5) {
			header.PlayAnim(1);
		} else if(int.Parse(g_work.GAME_ID) == 6) {
			header.PlayAnim(3);
		} else {
			header.PlayAnim(0);
		}

		ShakeCounter = 0;
		audio.PlayOneShot(ResultSource);
		if(score != null) {
			score.Score = GlobalWork.Score;
		}
		if(great != null) {
			great.Num = GlobalWork.GreatCount;
		}
		if(okscr != null) {
			okscr.Num = GlobalWork.OKCount;
		}
		if(rank != null) {

			// sp multiplies every rank threshold: 3 for game 7 and 2 for game 8. For other games
			// it is 2 when connectCount is 1, 3 when it is 2 or more, and otherwise 1.
			int sp = 1;

			if(int.Parse(g_work.GAME_ID) == 7) {
				sp = 3;
			} else if(int.Parse(g_work.GAME_ID) == 8) {
				sp = 2;
			} else if(bumpControl.connectCount == 1) {
				sp = 2;
			} else if(bumpControl.connectCount >= 2) {
				sp = 3;
			}
			
			// With RANK_C 1000 and sp 2, a score of 1500 is below 2000 and plays animation 0.
			// Reaching RANK_S times sp plays 4 and counts SPL_RANK_S only when sp is 3.
			if(GlobalWork.Score < g_work.RANK_C * sp) {
				rank.PlayAnim(0);
			} else if(GlobalWork.Score < g_work.RANK_B * sp) {
				rank.PlayAnim(1);
			} else if(GlobalWork.Score < g_work.RANK_A * sp) {
				rank.PlayAnim(2);
			} else if(GlobalWork.Score < g_work.RANK_S * sp) {
				rank.PlayAnim(3);
			} else {
				rank.PlayAnim(4);
				if(sp == 3) {
					g_work.SPL_RANK_S += 1;
				}
			}
		}

		Vector3 vpos = newRecord.transform.position;
		// x 512 is the default position. x 112 is used only when the score beats the stored high
		// score of game 4, 5, 6, 7 or 8.
		vpos.x = 512;
		if(int.Parse(g_work.GAME_ID) == 4) {
			if(g_work.RHYTHM_HISCORE < GlobalWork.Score) vpos.x = 112;
		} else if(int.Parse(g_work.GAME_ID) == 5) {
			if(g_work.GUITAR_HISCORE < GlobalWork.Score) vpos.x = 112;
		} else if(int.Parse(g_work.GAME_ID) == 6) {
			if(g_work.JUMP_HISCORE < GlobalWork.Score) vpos.x = 112;
		} else if(int.Parse(g_work.GAME_ID) == 8) {
			if(g_work.GUITAR_AR_HISCORE < GlobalWork.Score) vpos.x = 112;
		} else if(int.Parse(g_work.GAME_ID) == 7) {
			if(g_work.RHYTHM_SP_HISCORE < GlobalWork.Score) vpos.x = 112;
		}
		newRecord.transform.position = vpos;
	}
	void Update() {

		// Each frame with acceleration above 1.0 on x or y adds one. The counter is not reset, so
		// the frames need not be consecutive.
		if(Mathf.Abs(Input.acceleration.x) > 1.0f || Mathf.Abs(Input.acceleration.y) > 1.0f) {
			ShakeCounter++;
			if(ShakeCounter >= ShakeCount) {
				resultMain.reslutFirst = true;
				Application.LoadLevel(NextScene);
			}
		}
	}
}
