/*
 * Reports platform achievements through SocialManager when a counter passed in equals one of a
 * fixed set of milestone values. Each Check method switches on the exact value, so a milestone is
 * reported only on the call where the counter lands on it; a total that jumps past a milestone
 * between calls reports nothing for that milestone. Callers pass the current running total, not an
 * increment. A scene instance is found once and cached behind the static instance property.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {

    /// <summary>
    /// Reports one achievement when score is exactly one of the listed thresholds from 10 to 250;
    /// any other value, including zero and negatives, matches no case and makes no call. For
    /// example, a score of 125 reports one ID, while 126 reports none.
    /// </summary>
    public void CheckHighScore(int score)
    {
        switch (score)
        {
            case 10:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQAg"); 
                break;
            case 20:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQAw");
                break;
            case 30:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQBA");
                break;
            case 40:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQBQ");
                break;
            case 50:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQBg"); 
                break;
            case 60:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQBw");
                break;
            case 70:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQCA");
                break;
            case 80:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQCQ");
                break;
            case 90:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQCg");
                break;
            case 100:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQCw");
                break;            
            // Above 100 the thresholds step by 25 and then by 50, so scores in between, such as
            // 110 or 225, match nothing.
            case 125:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQDA");
                break;
            case 150:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQDQ");
                break;
            case 175:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQDg");
                break;
            case 200:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQDw");
                break; 
            case 250:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQEA");
                break; 
        }
    }

    /// <summary>
    /// Matches the total games played against milestones from 5 to 5000, reporting only on the game
    /// where the total equals one of them.
    /// </summary>
    public void CheckGames(int totalgames)
    {
        switch(totalgames)
        {
            case 5:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQEQ");
                break;
            case 50:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQEg");
                break;
            case 100:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQEw");
                break;
            case 200:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQFA");
                break;
            case 500:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQFQ");
                break;
            case 1000:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQFg");
                break;
            case 2500:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQFw");
                break;
            case 5000:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGA");
                break;
        }
    }

    /// <summary>
    /// Follows the same exact-match pattern on overload point totals; the first milestone is 1, so
    /// the very first point already reports an achievement.
    /// </summary>
    public void CheckOverloadPoints(int overloadPoints)
    {
        switch(overloadPoints)
        {
            case 1:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQLA");
                break;
            case 5:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQLQ");
                break;
            case 20:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQLg");
                break;
            case 50:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQLw");
                break;
            case 100:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQMA");
                break;
            case 150:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQMQ");
                break;
            case 250:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQMg");
                break;
            case 500:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQMw");
                break;
        }
    }

    /// <summary>
    /// Mirrors CheckOverloadPoints with the same thresholds but its own set of eight IDs.
    /// </summary>
    public void CheckSlowdownPoints(int slowdownPoints)
    {
        switch (slowdownPoints)
        {
            case 1:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQJA");
                break;
            case 5:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQJg");
                break;
            case 20:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQJQ");
                break;
            case 50:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQJw");
                break;
            case 100:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQKA");
                break;
            case 150:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQKQ");
                break;
            case 250:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQKg");
                break;
            case 500:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQKw");
                break;
        }
    }

    /// <summary>
    /// Runs three independent switches, one per count, so a single call can report achievements
    /// from all three groups at once. At the top value of each group (17 normal, 12 special, 9
    /// epic) the two lower IDs of that group are sent again with the final one. A player reaching
    /// the top count therefore gets all three, even if the lower counts were never hit exactly. For
    /// example, normal 17 sends three reports, while normal 10 sends one.
    /// </summary>
    public void CheckBalls(int normal, int special, int epic)
    {
        switch (normal)
        {
            case 2:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGQ");
                break;

            case 10:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGg");
                break;

            // Re-sends the IDs of the 2 and 10 cases before the third, so all three are reported
            // together.
            case 17:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGQ");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGg");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQGw");
                break;
        }

        switch (special)
        {
            case 1:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHA");
                break;

            case 5:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHQ");
                break;

            // Re-sends the IDs of the 1 and 5 cases along with the last special ID.
            case 12:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHA");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHQ");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHg");
                break;
        }

        switch (epic)
        {
            case 1:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHw");
                break;

            case 5:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQIA");
                break;

            // Re-sends the IDs of the 1 and 5 cases along with the last epic ID.
            case 9:
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQHw");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQIA");
                SocialManager.instance.ReportAchievement("CgkI_o7GqLgKEAIQIQ");
                break;
        }
    }

    /// <summary>
    /// Returns the cached component, calling FindObjectOfType only while the cache compares equal
    /// to null. If no Achievements exists in the scene it returns null, and the search is repeated
    /// on the next access.
    /// </summary>
    public static Achievements instance
    {
        get
        {
            // Unity's equality check also treats a destroyed object as null, so a destroyed cached
            // instance causes a fresh search.
            if (achievements == null)
            {
                achievements = FindObjectOfType<Achievements>();
            }

            return achievements;
        }
    }

    /// <summary>
    /// Backing cache for instance, filled on the first access that finds a component.
    /// </summary>
    private static Achievements achievements;
}
