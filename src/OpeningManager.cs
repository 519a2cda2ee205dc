/*
 * Runs the opening briefing as a short chat sequence. Init blanks the chat window, picks a
 * briefing row from the CSV data and builds two chat entries from its first two columns. Field
 * event 0 shows the first entry, and each tap on a shown entry moves to the next one until the tap
 * on the last entry starts stage selection. OpeningPhase tracks the entry on screen; it starts at
 * -1 so taps before the event are ignored.
 */
using UnityEngine;

/// <summary>
/// オープニング管理
/// </summary>
public class OpeningManager : MonoBehaviour
{
    public int OpeningPhase;
    public UIChatData[] chatdatas;//メッセージの配列
    public bool IsOpening;


    // Use this for initialization
    void Start()
    {
        Init();
    }
    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// 初期
    /// </summary>
    public void Init()
    {
        OpeningPhase = -1;
        IsOpening = true;

        //ブランク
        var chatdata = new UIChatData();
        chatdata.graphicId = 0;
        chatdata.isNextIcon = false;
        chatdata.text = string.Empty;
        GameManager.OnRequestTask(new GTSetChat(chatdata, null));


        var csv = CSVManager.Instance();
        var n = csv.ChatKingBriefingData.data.Count;

        //メッセージテキスト初期化
        GameManager gm = GameManager.Instance();
        int layerNo = 0;
        // Row 0 is always used until the game has been cleared at least once; after that any of
        // the n rows can be picked, because Random.Range with int bounds excludes n.
        if (gm.State.ClearCount > 0)
        {
            layerNo = Random.Range(0, n);
        }

        // "@" markers in the CSV text become line breaks.
        var line1 = csv.ChatKingBriefingData.data[layerNo][0].Replace("@", "\n");
        var line2 = csv.ChatKingBriefingData.data[layerNo][1].Replace("@", "\n");
        string[] stringlist = { line1, line2 };
        int[] icons = { 0, 0 };
        chatdatas = new UIChatData[stringlist.Length];


        for (int i = 0; i < chatdatas.Length; i++)
        {
            chatdatas[i] = new UIChatData();
            chatdatas[i].text = stringlist[i];
            chatdatas[i].graphicId = icons[i];
            chatdatas[i].isNextIcon = true;
            chatdatas[i].seid = 2;
        }
    }


    /// <summary>
    /// フィールドイベント
    /// </summary>
    public void OnFieldEvent(int eventid)
    {
        switch (eventid)
        {
            case 0:
                OpeningPhase = 0;
                GameManager.OnRequestTask(new GTSetChat(chatdatas[OpeningPhase], OnTapChat));
                break;
        }
    }


    /// <summary>
    /// チャットタップイベント
    /// </summary>
    /// <param name="id"></param>
    public void OnTapChat(int id)
    {
        if (IsOpening == true && OpeningPhase >= 0)
        {
            if (OpeningPhase == chatdatas.Length - 1)
            {
                // IsOpening is cleared just below, so later taps do nothing and stage selection is
                // sent only once.
                OpeningPhase = chatdatas.Length + 1;
                GTSelectStage.Send();
                IsOpening = false;
            }
            else
            {
                OpeningPhase++;
                GameManager.OnRequestTask(new GTSetChat(chatdatas[OpeningPhase], OnTapChat));
            }
        }
    }




}
