/*
 * Drives the ending conversation as a state machine over six message phases, loaded from CSV rows
 * into one list per phase. Taps advance through the current phase's messages, and the end of a
 * phase either requests a field animation, opens a yes/no dialog, or loads the Title scene.
 * OnFieldEvent picks up when each animation finishes and opens the next phase. EndingPhase and
 * MessagePhase are shared by all these callbacks and together index the message on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndingManager : MonoBehaviour
{

	public enum AnmIDs
	{
		BraveIn = 2,
		BraveJump = 3,
		KingJump = 4,
		BraveOut = 5,

	}

	//コマデータ
	List<UIChatData>[] EndingMess;
	//シナリオフェイズ
	int EndingPhase;
	//会話フェイズ
	int MessagePhase;



	//初期化
	public void Init()
	{

		// Six lists, one per phase 0–5; a CSV row whose phase value falls outside that range makes
		// Init throw at the Add below.
		EndingMess = new List<UIChatData>[6];
		for (int i = 0; i < EndingMess.Length; i++)
		{
			EndingMess[i] = new List<UIChatData>();
		}

		var data = CSVManager.Instance().EndingData.data;
		for (int i = 0; i < data.Count; i++)
		{
			var val = data[i];
			var phase = int.Parse(val[0]);
			var chatData = new UIChatData();
			chatData.graphicId = int.Parse(val[1]);
			// Each "@" in the CSV text becomes a line break, so one cell can hold a multi-line
			// message.
			chatData.text = val[2].Replace("@", "\n");
			chatData.isNextIcon = true;
			// Sound choice follows the graphic range: ids of 1000 and above (the range
			// ShufflePrincess rewrites) get seid 1, lower ids get seid 2.
			if (chatData.graphicId >= 1000)
			{
				chatData.seid = 1;
			}
			else
			{
				chatData.seid = 2;
			}
			EndingMess[phase].Add(chatData);
		}

		// Shuffling before the first message is shown means even the opening phase displays
		// randomized portraits.
		ShufflePrincess();
		GameManager.OnRequestTask(new GTSetChat(EndingMess[0][0], OnTapChat));

	}


	//フィールドメッセージイベント
	public void OnFieldEvent(int id)
	{
		// BraveIn needs no action; BraveJump starts phase 1, KingJump chains straight into the
		// BraveOut animation, and BraveOut starts the final phase 5.
		switch ((AnmIDs)id)
		{
			case AnmIDs.BraveIn:
				break;
			case AnmIDs.BraveJump:
				MessagePhase = 0;
				EndingPhase = 1;
				GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));
				break;
			case AnmIDs.KingJump:
				GTEndingAnm.Send((int)AnmIDs.BraveOut);
				break;
			case AnmIDs.BraveOut:
				MessagePhase = 0;
				EndingPhase = 5;
				GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));


				break;
		}
	}



	//コマを進める
	public void ProceedPhase()
	{
		var last = EndingMess[EndingPhase].Count - 1;
		// While messages remain in the phase, the next one is shown; only on the last message does
		// the phase-end action run.
		if (last > MessagePhase)
		{
			MessagePhase++;
			GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));
		}
		else if (last == MessagePhase)
		{
			// Pushing MessagePhase past the last index makes both branches false, so extra taps
			// after a phase ends do nothing until a new phase resets it.
			MessagePhase++;
			switch (EndingPhase)
			{
				case 0:
					GTEndingAnm.Send((int)AnmIDs.BraveJump);
					break;
				case 1:
					GTSetSelectDialog.Send(OnYes, OnNo, 12, 11);
					break;

				case 2:
					GTSetSelectDialog.Send(OnYes, OnNo, 12, 11);
					break;

				// Phase 3 starts the KingJump animation and phase 4's messages together, without
				// waiting for an animation callback.
				case 3:
					GTEndingAnm.Send((int)AnmIDs.KingJump);
					MessagePhase = 0;
					EndingPhase = 4;
					GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));

					break;

				case 5:
					SceneManager.LoadScene("Title");
					break;
			}

		}
	}


	//オノ
	public void OnYes()
	{
		SE.Play(SE.IDs.SE_01);
		EndingPhase = 3;
		MessagePhase = 0;
		GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));
	}

	public void OnNo()
	{
		SE.Play(SE.IDs.SE_01);
		// Declining reshuffles the portraits before replaying phase 2, so each refusal shows a new
		// set of faces.
		ShufflePrincess();
		EndingPhase = 2;
		MessagePhase = 0;
		GameManager.OnRequestTask(new GTSetChat(EndingMess[EndingPhase][MessagePhase], OnTapChat));
	}

	//姫ランダム
	public void ShufflePrincess()
	{
		int min = 1001;
		int max = 1048;
		// Permutation of 0–47 that maps onto graphic ids 1001–1048, one slot per id.
		int[] resultArray = new int[48];

		for (int i = 0; i < resultArray.Length; i++)
		{
			resultArray[i] = i;
		}

		System.Random rnd = new System.Random();
		int n = resultArray.Length;
		// Fisher–Yates shuffle: each pass swaps position n with a random index k in 0..n.
		while (n > 1)
		{
			n--;
			int k = rnd.Next(n + 1);
			int swap = resultArray[k];
			resultArray[k] = resultArray[n];
			resultArray[n] = swap;
		}



		int priid = 0;
		for (int i = 0; i < EndingMess.Length; i++)
		{
			for (int j = 0; j < EndingMess[i].Count; j++)
			{
				int graphid = EndingMess[i][j].graphicId;
				// Messages in the princess id range get consecutive permutation entries in
				// phase-then-message order; for example, if resultArray[0] is 17, the first such
				// message becomes 1018, so no two messages share an id.
				if (graphid >= min && graphid <= max)
				{
					EndingMess[i][j].graphicId = min + resultArray[priid];
					priid++;
				}
			}
		}
	}

	public void OnTapChat(int arg)
	{
		ProceedPhase();
	}
}
