/*
 * Holds the achievement state and, on each UpdateAchievement call, asks every record not yet
 * cleared to check its condition against the game manager; records already cleared are skipped, so
 * their clear time is never touched again.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public AchievementState Achievement;

    public void SetState(AchievementState achievement)
    {
        Achievement = achievement;

    }

    //実績を更新
    public void UpdateAchievement(GameManager gm)
    {
        if(Achievement != null)
        {
            if(Achievement.Records != null)
            {
                for (int i = 0; i < Achievement.Records.Count; i++)
                {
                    //クリアしてなかったら
                    if(Achievement.Records[i].IsClear == false)
                    {
                        //クリア判定
                        Achievement.Records[i].UpdateAchievement(gm);
                    }
                }
            }
        }
    }
}
