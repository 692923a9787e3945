/*
 * Measures total play time across sessions and reports it as a leaderboard score and as four
 * tiered achievements. Start loads the running total saved under "finalScore". Update adds frame
 * time to countUp until StopTimer sets the stop flag, and SubmitScore then runs once on the next
 * frame. SubmitScore adds this session's time to the saved total, saves the result and reports it.
 */
using UnityEngine;

public class CountUp : MonoBehaviour {

    [TextAreaAttribute]
    public string leaderBoardId;
    [TextAreaAttribute]
    public string RookieId;
    [TextAreaAttribute]
    public string EnthusiastId;
    [TextAreaAttribute]
    public string LoverId;
    [TextAreaAttribute]
    public string AddictId;
    public bool stopTimerOnLevelComplete;

    /// <summary>
    /// Seconds played in this session only; time from earlier sessions is kept in previousScore.
    /// </summary>
    public float countUp;
    private float previousScore;
    private float finalScore;
    /// <summary>
    /// Thresholds are in seconds. SubmitScore's branches compare against them in this ascending
    /// order, from rookie to addict.
    /// </summary>
    public float rookieTime = 600f;  // 10 min 
    public float enthusiastTime = 1800f; // 30 min
    public float loverTime = 5400f; // 1.5 hr  
    public float addictTime = 18000f; // 5 hr 


    /// <summary>
    /// The stop flag stays true once set, so this guard limits each component to a single
    /// submission.
    /// </summary>
    private bool once = true;

	// Use this for initialization
	void Start () {
        stopTimerOnLevelComplete = false;
        previousScore = PlayerPrefs.GetFloat("finalScore");
        Debug.Log(" Previous Score Value :  " + previousScore);
    }

    // Update is called once per frame
    void Update () {

        if (!stopTimerOnLevelComplete)
        {
            countUp += Time.deltaTime;
        }
        else
        {
            Debug.Log("Submit Score function called");
            if (once)
            {
                SubmitScore();
                once = false;
            }
        }

    }

    public void SubmitScore()
    {
        // For example, 500 s saved plus 250 s this session gives 750 s, which is saved so the next
        // session starts from it.
        finalScore =  previousScore + countUp; 
        Debug.Log("Final Score:  " + finalScore);
        PlayerPrefs.SetFloat("finalScore", finalScore);
        KTGameCenter.SharedCenter().SubmitFloatScore (finalScore, 0, leaderBoardId);
        Debug.Log("---Submit Score value after--- " + finalScore);

        // Tiers at or below the reached one are sent as 100 and marked complete; the rest get
        // percent progress, cut down to a whole number by the int cast. At 750 s, Rookie is
        // complete, Enthusiast gets 41 (750/1800), Lover 13 and Addict 4.
        if (finalScore < rookieTime)
        {
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / rookieTime * 100), RookieId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / enthusiastTime * 100), EnthusiastId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId, false);
        }
        else if(finalScore >= rookieTime && finalScore < enthusiastTime)
        {
            KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / enthusiastTime * 100), EnthusiastId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId, false);
        }
        else if (finalScore >= enthusiastTime && finalScore < loverTime)
        {
            KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId, true);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId, false);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId, false);
        }
        else if (finalScore >= loverTime &&  finalScore < addictTime)
        {
            KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, LoverId, true);
            KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId, false);
        }
        else if (finalScore >= addictTime)
        {
            KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, LoverId, true);
            KTGameCenter.SharedCenter().SubmitAchievement(100, AddictId, true);
        }
    }

    /// <summary>
    /// Only sets the flag. Submission happens in the next Update, and later calls change nothing.
    /// </summary>
    public void StopTimer()
    {
        if (!stopTimerOnLevelComplete)
        {
            stopTimerOnLevelComplete = true;
        }
    }
}
