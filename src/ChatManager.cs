/*
 * Sends a chat-line task every AutoChatInterval turns while IsAuto is set, picking a tutorial
 * line, a random war line, or a fixed last-attack line while the boss is dying. SetChat sends a
 * given line at once and pushes the next automatic line further out by resetting the same
 * countdown.
 */
using UnityEngine;

//自動開始で一定間隔でチャット文変更を要求するターンマネージャー

public class ChatManager : MonoBehaviour {

    public const int AutoChatInterval = 7;

    public int AutoChatRemaining;
    public bool IsAuto;
    public bool IsBossDying;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        AutoChatRemaining = AutoChatInterval;
        IsAuto = false;
        IsBossDying = false;
    }

    #region ITurn
    public void UpdateTurn(int turnnum = 1)
    {
        if (IsAuto == true)
        {
            // Example: remaining 7 and turnnum 3 leaves 4; a batch that drops it to 0 or below
            // sends one line and resets to 7, however far below zero it went.
            AutoChatRemaining-= turnnum;
            if (AutoChatRemaining <= 0)
            {
                AutoChatRemaining = AutoChatInterval;

                GameManager.OnRequestTask(new GTSetChat(GetAutoChatData(), null));
            }
        }
    }


    #endregion

    public UIChatData GetAutoChatData() {
        UIChatData data = new UIChatData();
        data.graphicId = 0;

        if (IsBossDying == true)
        {
            data.text = GetChatLastAttack();
        }
        else
        {
            data.text = GetChat();
        }

        return data;
    }

    public void SetChat(string text) {
        // Sets 14 turns instead of the usual 7, so the next automatic line comes later after a
        // manual one.
        AutoChatRemaining = 14;

        UIChatData data = new UIChatData();
        data.graphicId = 0;
        data.text = text;

        GameManager.OnRequestTask(new GTSetChat(data, null));
    }

    private string GetChat() {
        string text = string.Empty;

        // In the Init phase no branch fills the text, so an empty string is returned.
        CSVManager csvM = CSVManager.Instance();

        //0の時は何もしない
        if (GameManager.Instance().State.TutorialPhase == GameState.TutorialPhases.Init)
        {
        }
        //チュートリアル中の場合
        else if (GameManager.Instance().State.TutorialPhase <= GameState.TutorialPhases.FighterUnLock)
        {
            int tutorialPhase = (int)GameManager.Instance().State.TutorialPhase;
            // Each tutorial phase reads row phase*2+1, column 2; for example phase 2 reads row 5.
            // Each "@" in the text becomes a line break.
            text = csvM.ChatKingTutorialData.data[tutorialPhase*2+1][2];

            text = text.Replace("@", "\n");
        }
        else
        {
            //戦闘中のセリフからランダムに表示
            int num = csvM.ChatKingWarData.data.Count;
            // Random.Range with int bounds excludes num, so any row can be chosen; the war text
            // sits in column 0.
            text = csvM.ChatKingWarData.data[Random.Range(0   , num)][0].Replace("@", "\n");
        }
        return text;
    }

    private string GetChatLastAttack()
    {
        string text = "勇者よ、今じゃ！\nおぬしが出撃して\n魔王にトドメを刺すのじゃ！";
        return text;
    }

}
