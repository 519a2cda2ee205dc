/// <summary>
/// Contract for objects that receive a turn number through UpdateTurn.
/// </summary>
public interface ITurn {
    void UpdateTurn(int turnnum);
}
