//実績一覧の一行
public class UIAchievementData
{
    /// <summary>
    /// Plain display data: nothing here fills, checks or formats these fields.
    /// </summary>
    public bool isOpen;
    public string openTime;
    public string title;
}
