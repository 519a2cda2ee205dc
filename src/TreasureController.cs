/*
 * Counts battle turns down, and each time the count reaches zero it drops a random treasure box
 * and restarts the count at a random length. SetBox fills a new TreasureState with an increasing
 * ID, a random spot, and a value and label chosen by type. It then hands the state to GameManager
 * as a GTSetTreasure task.
 */
using UnityEngine;

//戦闘中に宝箱を出す
public class TreasureController : MonoBehaviour
{
    public const int DropInterval = 20;

    public int DropRemaining;
    int nextId;

    public void Init(int stageId)
    {
        DropRemaining = DropInterval;
    }

    public void UpdateTurn(int turns)
    {
        for (int i = 0; i < turns; i++)
        {
            DropRemaining--;
            if (DropRemaining <= 0)
            {
                //だいたい20ターンに一個
                DropRemaining = Random.Range(DropInterval / 2, DropInterval * 3 / 2);
                // Gives a type number from 0 to 4.
                SetBox(Random.Range(0, 5));
            }
        }
    }

    public void SetBox(int type)
    {
        GameManager gm = GameManager.Instance();
        TreasureState state = new TreasureState();
        state.Type = (TreasureState.Types)type;
        state.ID = nextId++;
        state.SetPos = new Vector2(Random.Range(-200f, 200f), Random.Range(50f, 250f));
        switch (state.Type)
        {
            case TreasureState.Types.Money:
                //島が進むほど多い
                state.Value = 500 * (gm.State.CurrentStageID + 1);
                state.InText = state.Value + "G";
                break;
            case TreasureState.Types.Damage:
                state.Value = Random.Range(1, 4);
                state.InText = "爆弾！";
                break;
            case TreasureState.Types.EnemyRecovery:
                // Integer division: an HPMax of 103 gives 20.
                state.Value = gm.EnemyM.Enemy.HPMax / 5;
                state.InText = "魔王の薬！";
                break;
            case TreasureState.Types.PowerUp:
                state.InText = "攻撃アップの薬";
                break;
            case TreasureState.Types.MoneyUp:
                state.InText = "収入アップの薬";
                break;
        }
        GameManager.OnRequestTask(new GTSetTreasure(state));
    }
}
