// Stand-in for the game-center plugin's KTGameCenter: a service that is not rebuilt here. It
// prints each score and achievement it is asked to submit.
using System;

public class KTGameCenter
{
    static readonly KTGameCenter shared = new KTGameCenter();

    public static KTGameCenter SharedCenter() => shared;

    public void SubmitFloatScore(float score, int decimals, string leaderboardId) =>
        Console.WriteLine($"score submitted: {score} to {leaderboardId}");

    public void SubmitAchievement(int percent, string achievementId, bool showBanner) =>
        Console.WriteLine($"achievement submitted: {achievementId} {percent}%");
}
