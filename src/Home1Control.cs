/*
 * Copies counters and high scores from the shared GlobalWork object onto number widgets and picks
 * a bottle animation from the running total. Start and Update run the same code, so the widgets
 * are filled on the first frame and then refreshed every frame, picking up any change to
 * GlobalWork. GlobalWork is looked up by name each time, so a scene with no object of that name
 * throws a null reference here.
 */
using UnityEngine;

public class Home1Control : MonoBehaviour
{
	public Number44_10 nexML;
	public Number27_10 totML;
	public Number27_10 nunML;
	public Number27_5 PlayCount;
	public Number44_10 userML;

	public Number27_5 NPlayCount;
	public Number27_5 NPlayHiScore;
	public Number27_5 SPlayCount;
	public Number27_5 SPlayHiScore;
	public Number27_5 GPlayCount;
	public Number27_5 GPlayHiScore;
	public Number27_5 APlayCount;
	public Number27_5 APlayHiScore;
	public Number27_5 JPlayCount;
	public Number27_5 JPlayHiScore;

	public PackedSprite Bottle;


	void Start()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		nexML.Score = gw.NEXT_ML;
		totML.Score = gw.TOTAL_ML;
		nunML.Score = gw.PARTICIPANTS;
		PlayCount.Score = gw.PLAY_COUNT;
		userML.Score = gw.USER_ML;

		// The N and S widget pairs both read the rhythm fields, so they always show the same
		// numbers.
		NPlayCount.Score = gw.RHYTHM_COUNT;
		NPlayHiScore.Score = gw.RHYTHM_HISCORE;
		SPlayCount.Score = gw.RHYTHM_COUNT;
		SPlayHiScore.Score = gw.RHYTHM_HISCORE;;
		GPlayCount.Score = gw.GUITAR_COUNT;
		GPlayHiScore.Score = gw.GUITAR_HISCORE;
		APlayCount.Score = gw.GUITAR_AR_COUNT;
		APlayHiScore.Score = gw.GUITAR_AR_HISCORE;
		JPlayCount.Score = gw.JUMP_COUNT;
		JPlayHiScore.Score = gw.JUMP_HISCORE;

		// Each band includes its lower bound and excludes its upper bound. Example: TOTAL_ML
		// 250000000 fails the first two tests and passes the third, so animation 2 plays; exactly
		// 100000000 plays animation 1. The last boundary is 500900000, so 500000000 still plays
		// animation 4.
		if (gw.TOTAL_ML < 100000000) {
			Bottle.PlayAnim(0);
		} else if (gw.TOTAL_ML < 200000000) {
			Bottle.PlayAnim(1);
		} else if (gw.TOTAL_ML < 300000000) {
			Bottle.PlayAnim(2);
		} else if (gw.TOTAL_ML < 400000000) {
			Bottle.PlayAnim(3);
		} else if (gw.TOTAL_ML < 500900000) {
			Bottle.PlayAnim(4);
		} else {
			Bottle.PlayAnim(5);
		}
}

	/// <summary>
	/// Repeats Start's copying every frame, and PlayAnim is requested every frame even when the
	/// band has not changed.
	/// </summary>
	void Update()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		nexML.Score = gw.NEXT_ML;
		totML.Score = gw.TOTAL_ML;
		nunML.Score = gw.PARTICIPANTS;
		PlayCount.Score = gw.PLAY_COUNT;
		userML.Score = gw.USER_ML;

		NPlayCount.Score = gw.RHYTHM_COUNT;
		NPlayHiScore.Score = gw.RHYTHM_HISCORE;
		SPlayCount.Score = gw.RHYTHM_COUNT;
		SPlayHiScore.Score = gw.RHYTHM_HISCORE;;
		GPlayCount.Score = gw.GUITAR_COUNT;
		GPlayHiScore.Score = gw.GUITAR_HISCORE;
		APlayCount.Score = gw.GUITAR_AR_COUNT;
		APlayHiScore.Score = gw.GUITAR_AR_HISCORE;
		JPlayCount.Score = gw.JUMP_COUNT;
		JPlayHiScore.Score = gw.JUMP_HISCORE;

		if (gw.TOTAL_ML < 100000000) {
			Bottle.PlayAnim(0);
		} else if (gw.TOTAL_ML < 200000000) {
			Bottle.PlayAnim(1);
		} else if (gw.TOTAL_ML < 300000000) {
			Bottle.PlayAnim(2);
		} else if (gw.TOTAL_ML < 400000000) {
			Bottle.PlayAnim(3);
		} else if (gw.TOTAL_ML < 500900000) {
			Bottle.PlayAnim(4);
		} else {
			Bottle.PlayAnim(5);
		}
	}
}
