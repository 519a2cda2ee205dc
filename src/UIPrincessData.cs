//姫一覧の一行
public class UIPrincessData
{
    public int graphicId;
    public string detailText;
    /// <summary>
    /// helpDay and helpTime are separate strings, and nothing here parses or formats them.
    /// </summary>
    public string helpDay;
    public string helpTime;
    public string name;
}
