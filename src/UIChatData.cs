//チャット一回分の表示データ
public class UIChatData
{
    /// <summary>
    /// StageSelectManager sends whole instances of this class through GTSetChat.Send, one per
    /// interval.
    /// </summary>
    public int graphicId;
    public bool isNextIcon;
    public int mapId;
    public int seid;
    public string text;
}
