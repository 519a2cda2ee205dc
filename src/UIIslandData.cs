//島選択のボタン一つ分
public class UIIslandData
{
    public string name;
    /// <summary>
    /// A long, like StageState.StartCost, so a start cost fits without narrowing.
    /// </summary>
    public long value;
    public bool isLock;
}
