/*
 * Activates Google Play Games as the platform behind Unity's Social API and signs the player in on
 * startup. After a successful sign-in it reports the high score. It also opens the leaderboard or
 * achievement screens, or starts a new sign-in instead when the player isn't signed in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class SocialManager : MonoBehaviour
{
    // Singleton cache
    private static SocialManager socialManager;

    private void Awake()
    {
        PlayGamesPlatform.Activate();
        Login();
    }

    private void Login()
    {
        // The callback runs when authentication ends, and the score is sent only on success.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                ReportScore(PlayerManager.instance.HighScore);
            }
        });
    }

    public void ReportScore(int score)
    {
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => { });
    }

    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            // A successful sign-in here doesn't open the leaderboard, so the player has to ask
            // again.
            Login();
        }
    }

    public void ShowAchievement()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Login();
        }
    }

    public void ReportAchievement(string ID)
    {
        IAchievement achievement = Social.CreateAchievement();
        achievement.id = ID;

        // The achievement is reported at 100 percent, and the result of the report is ignored.
        if (achievement.percentCompleted < 100)
        {
            achievement.percentCompleted = 100;

            achievement.ReportProgress((bool success) => { });
        }
    }

    public static SocialManager instance
    {
        get
        {
            if (socialManager == null)
            {
                socialManager = FindObjectOfType<SocialManager>();
            }

            return socialManager;
        }
    }
}
