//クリア画面の表示データ
public class UICompleteData
{
    /// <summary>
    /// Plain display data: nothing here sets or checks any field, onTouchButton included.
    /// </summary>
    public int id;
    public string mainText;
    public string princessText;
    public string coffinText;
    public string bossText;
    public DialogBase.ButtonEvent onTouchButton;
}
