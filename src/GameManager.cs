/*
 * Runs the game loop: a singleton that owns the sub-managers, a task list drained every frame, and
 * a one-second turn timer. Other code queues work through each task class's static Send, which
 * calls OnRequestTask, and ExecuteTasks runs the queued tasks in order on the next Update. Tasks
 * typed ToField are held over from frame to frame until the field manager reports standby.
 * GameState holds the saved progress (phase, stages, clears, tutorial step). The GT* classes are
 * the task implementations, each acting on the GameManager passed to Execute.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour, ITurn
{
	/// <summary>
	/// One turn per second of frame time.
	/// </summary>
	public const float TurnInterval = 1.0f;

	//管理よう
	private static GameManager singleton;


	//崇高ならいっぱい
	public List<AbstractGameTask> Tasks;

	//ゲームステート
	public GameState State;
	public ArmyManager ArmyM;
	public EnemyManager EnemyM;
	public MoneyManager MoneyM;
	public SaveDataManager SaveM;
	public ChatManager ChatM;
	public TreasureController TreasurC;
	public AchievementManager AchievementM;
	public OpeningManager OPM;
	public EndingManager EDM;
	public StageSelectManager SSM;
	public AdvertisementManager ADM;
	public IAPManager IAPM;





	public bool Pause;
	public OverlayController OLC;
	public FieldManager FIM;
	public float TurnRemaining;



	// Use this for initialization
	void Start()
	{
		Init();
	}

	//破棄
	void OnDestroy()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Tasks run before the turn tick, so state changes requested last frame are applied before
		// this frame's turn.
		ExecuteTasks();
		UpdateTurnTime();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// When the app goes to the background, a notification is scheduled for when money will
			// be full and the game is saved; on resume it is cancelled and a resume task is
			// queued.
			SetNotification(MoneyM.GetRemainingMax());
			SaveM.Save();
		}
		else
		{
			CancelNotification();
			GTResume.Send();
		}
	}
	//プッシュ通知
	public void SetNotification(long time)
	{
		// A time below 1 means money is already full or nothing needs waiting for, so no
		// notification is set.
		if (time < 1) { return; }

		using var jObj = new AndroidJavaObject("com.unityplugin.LocalNotification");
		if (jObj != null)
		{
			// The same numeric id is passed to cancelNotification, so a cancel removes exactly
			// this notification.
			jObj.Call("sendNotification", "勇者よ、お金が一杯になったぞ！", (int)time, 5338611);
		}
	}

	public void CancelNotification()
	{
		using var jObj = new AndroidJavaObject("com.unityplugin.LocalNotification");
		if (jObj != null)
		{
			jObj.Call("cancelNotification", 5338611);
		}
	}

	//ゲーム初期化
	public void Init()
	{
		// A previous instance is destroyed so only the newest GameManager receives tasks.
		if (singleton != null)
		{
			Destroy(singleton.gameObject);
		}

		CancelNotification();
		// The task list must exist before any Send below, or OnRequestTask would throw when adding
		// to it.
		Tasks = new List<AbstractGameTask>();
		singleton = this;
		TurnRemaining = TurnInterval;

		//セーブデータ 0が消えていた時に初期化
		var savedata = SaveM.Load();

		//IAPの初期化
		InitIAP();

		//ステートをセットする
		State = savedata.GameData;
		ArmyM.SetState(savedata.ArmyData);
		EnemyM.SetState(savedata.EnemyData);
		// EnemyM needs the army from ArmyM, so ArmyM.SetState has to run first.
		EnemyM.Army = ArmyM.Army;
		MoneyM.SetState(savedata.MoneyData);
		AchievementM.SetState(savedata.AchievementData);

		//マネージャー全般の初期化
		InitUI();

		InitField();

		OPM.Init();

		// Feeds the saved elapsed time to the money manager as turns, crediting income earned
		// while the game was closed.
		MoneyM.UpdateTurn((int)SaveM.savedata.ElapsedTime);

		//切り替わる状態を一番最後に持ってくることで、ゲーム開始のタイミング調整
		if (State.CurrentStageID >= 0)
		{
			GTReStartBattle.Send();
		}
		else
		{
			GTStartBriefing.Send();
		}

		ADM.PopUpText();


	}

	//turntime
	public void UpdateTurnTime()
	{
		TurnRemaining -= Time.deltaTime;

		if (TurnRemaining <= 0)
		{
			// The timer resets to the full interval instead of carrying the overshoot, so a long
			// frame yields one turn, not several.
			TurnRemaining = TurnInterval;
			UpdateTurn();
		}
	}

	//ターン
	public void UpdateTurn(int turnnum = 1)
	{
		// Battle systems advance only during War and while not paused; money keeps accruing in
		// every phase.
		if (State.Phase == GameState.GamePhases.War && !Pause)
		{
			ArmyM.UpdateTurn(turnnum);
			EnemyM.UpdateTurn(turnnum);
			TreasurC.UpdateTurn(turnnum);
			ChatM.UpdateTurn(turnnum);
			AchievementM.UpdateAchievement(this);
		}



		MoneyM.UpdateTurn(turnnum);
	}




	/// <summary>
	/// タスクを実行する
	/// </summary>
	public void ExecuteTasks()
	{
		// タスクを実行
		Queue<AbstractGameTask> fieldTasks = null;
		// Count is read on every loop pass, so tasks queued by a running task are executed in the
		// same pass before the list is cleared.
		for (int i = 0; i < Tasks.Count; i++)
		{
			if (Tasks[i].Type == AbstractGameTask.Types.ToField)
			{
				if (FIM.isStandby)
				{
					Tasks[i].Execute(this);
				}
				else
				{
					if (fieldTasks == null)
					{
						fieldTasks = new Queue<AbstractGameTask>();
					}
					fieldTasks.Enqueue(Tasks[i]);
				}
			}
			else
			{
				Tasks[i].Execute(this);
			}
		}
		// Clearing and re-adding the deferred field tasks keeps them in their original order for
		// the next frame.
		Tasks.Clear();

		if (fieldTasks != null)
		{
			while (fieldTasks.Count > 0)
			{
				Tasks.Add(fieldTasks.Dequeue());
			}
		}


	}



	//UIの初期化
	public void InitUI()
	{
		OLC.Init(EnemyM.Enemy, ArmyM.Army, MoneyM.Money);
		OLC.SetButtonActive(false);
	}


	//フィールドの初期化
	public void InitField()
	{
		FIM.TransitionCastle(0);
		// Plain assignment replaces any earlier handler, then += adds the ending handler, so each
		// field event reaches both the opening and ending managers.
		FIM.castleDel = OPM.OnFieldEvent;
		FIM.castleDel += EDM.OnFieldEvent;



	}

	//広告の初期化
	public void InitAdvertisement()
	{

	}

	//IAPの初期化
	public void InitIAP()
	{
		IAPM = GameObject.Find("IAP").GetComponent<IAPManager>();
		IAPM.iapDel = OnIAPEvent;
	}

	public void OnIAPEvent(int eventid, string itemid)
	{
		switch ((IAPManager.IAPEvents)eventid)
		{
			case IAPManager.IAPEvents.Complete:
				// Matching is by substring, so an item id containing both keys would grant both
				// boosts.
				if (itemid.IndexOf("item01") >= 0)
				{
					GTItemUsePowerSUp.Send();
				}

				if (itemid.IndexOf("item02") >= 0)
				{
					GTItemUseMoneySUp.Send();
				}

				break;


		}
	}

	//インスタンス取得
	public static GameManager Instance()
	{
		return singleton;
	}


	//タスク発行
	public static void OnRequestTask(AbstractGameTask task)
	{
		// Tasks requested before the first Init, or with no singleton present, are dropped.
		if (singleton != null)
		{
			singleton.Tasks.Add(task);
		}
	}
}



[Serializable()]
public class GameState
{
	public enum GamePhases
	{
		Briefing = 0,
		SelectStage,
		Departure,
		War,
		EndOfWar,
		Result,
		Return
	}

	public enum TutorialPhases
	{
		Init = -1,
		MaxUp1,
		IncreasesUp1,
		MaxUp2,
		YusyaLevelUp,
		MaxUp3,
		IncreasesUp2,
		MaxUp4,
		FighterUnLock,
		End
	}


	public GamePhases Phase;
	public int ClearCount;
	public long OpenTreasureCount;
	public int CurrentStageID;
	public StageState[] Stages;
	public ClearState Clear;
	public TutorialPhases TutorialPhase;




	public void Init()
	{
		Phase = GamePhases.Briefing;
		// -1 marks that no battle is in progress; GameManager.Init uses it to choose the briefing
		// over restarting a battle.
		CurrentStageID = -1;
		ClearCount = 0;
		InitStage();
		Stages[0].Islock = false;
		Clear = new ClearState();
		Clear.Init();
		TutorialPhase = TutorialPhases.Init;
	}

	public void InitStage()
	{
		Stages = new StageState[8];
		for (int i = 0; i < Stages.Length; i++)
		{
			Stages[i] = new StageState();
			Stages[i].Init(i);
		}

		var csv = CSVManager.Instance();

		// Reads the first 48 princess rows; column 3 is a 1-based stage number, so stage 1 maps to
		// Stages[0].
		for (int i = 0; i < 48; i++)
		{
			var data = csv.PrincessData.data[i];
			var uniqueid = int.Parse(data[0]);
			var stageid = int.Parse(data[3]) - 1;
			var logo = int.Parse(data[4]);
			Stages[stageid].AddPrincess(uniqueid, logo);
		}

		for (int i = 0; i < Stages.Length; i++)
		{
			Stages[i].ShufflePrincess();
		}
	}

	//ゲームのステートを変更する
	public void SetGamePhases(GamePhases next)
	{
		Phase = next;
	}

	//ステージをクリアするとき
	public int StageClear()
	{
		// ClearCount grows on every clear; it later sets enemy level through EnemyState.InitUnit.
		ClearCount++;
		int rewardid = Stages[CurrentStageID].StageClear();
		return rewardid;
	}

	public bool IsFirst(int id)
	{
		return Clear.IsFirst(id);
	}

	public bool IsClear(int id)
	{
		return Clear.ClearFlgs[id];
	}

	public string ClearTime(int id)
	{
		return Clear.ClearTime[id];
	}

	public int GetUnLockIslandLevel()
	{
		// Returns the index just before the first locked stage, 7 when none are locked, and 0 when
		// stage 0 itself is locked; for example, stages 0–2 unlocked and 3 locked give 2.
		int shima = 7;
		for (int i = 0; i < Stages.Length; i++)
		{
			if (Stages[i].Islock)
			{
				shima = i - 1;
				break;
			}
		}
		if (shima < 0) { shima = 0; }
		return shima;
	}


}



/// <summary>
/// 崇高ひな形
/// </summary>
public abstract class AbstractGameTask
{
	public enum Types
	{
		Normal = 0,//メインスクリプトで完結できるもの
		ToField//フィールド待機がいるもの
	}


	/// <summary>
	/// Left unset, Type is Normal (value 0), so only tasks that opt into ToField wait for the
	/// field.
	/// </summary>
	public Types Type;

	//実行するとこ
	public abstract void Execute(GameManager gm);
}

//時給
public class GTAdEvent : AbstractGameTask
{
	public int AdID;
	public int Eventid;

	public GTAdEvent(int adid, int eventid)
	{
		this.AdID = adid;
		this.Eventid = eventid;
	}

	public static void Send(int adid, int eventid)
	{
		GameManager.OnRequestTask(new GTAdEvent(adid, eventid));
	}


	public override void Execute(GameManager gm)
	{
		switch ((AdType)AdID)
		{
			case AdType.Interstitial:
				//戦場で広告が見れたら

				if (Eventid == 3 && gm.State.Phase == GameState.GamePhases.War)
				{
					for (int i = 0; i < 3; i++)
					{
						gm.TreasurC.SetBox(0);
					}
				}

				break;
			case AdType.Movie:

				if (Eventid == 5)
				{
					// Which boost the movie grants depends on the treasure that offered it,
					// recorded in GTOpenTreasure.LastState: MoneyUp grants money, anything else
					// power.
					var ts = GTOpenTreasure.LastState;
					switch (ts)
					{
						case TreasureState.Types.MoneyUp:
							GTItemUseMoneyUp.Send();
							break;
						default:
							GTItemUsePowerUp.Send();
							break;

					}

				}


				break;
		}


	}
}




//見事に生き延びた
public class GTBossSurvived : AbstractGameTask
{
	public GTBossSurvived() { }

	public static void Send()
	{
		GameManager.OnRequestTask(new GTBossSurvived());
	}

	public override void Execute(GameManager gm)
	{
		// The prompt appears only the first time the boss is saved while auto chat is on; setting
		// IsBossDying afterwards stops it repeating.
		if (gm.ChatM.IsAuto && !gm.ChatM.IsBossDying)
		{
			UIChatData chat = new UIChatData();
			chat.graphicId = 0;
			chat.isNextIcon = false;
			chat.seid = 2;
			chat.text = "勇者よ、今じゃ！\n" +
						"おぬしが出撃して\n" +
						"魔王にトドメを刺すのじゃ！";

			// The chat is set on the overlay directly instead of through a queued GTSetChat task.
			gm.OLC.SetChat(chat, null);

			gm.ChatM.AutoChatRemaining = 10;
		}

		gm.ChatM.IsBossDying = true;
	}

}



//戦場
public class GTCancelMovie : AbstractGameTask
{
	public GTCancelMovie() { }

	public static void Send()
	{
		GameManager.OnRequestTask(new GTCancelMovie());
	}

	public override void Execute(GameManager gm)
	{
		// Declining the movie resumes the battle and sets AutoChatRemaining to 0 with auto chat
		// switched on.
		gm.Pause = false;
		gm.ChatM.IsAuto = true;
		gm.ChatM.AutoChatRemaining = 0;

	}

}


public class GTChangeEnemyState : AbstractGameTask
{
	public GTChangeEnemyState() { }

	public static void Send()
	{
		GameManager.OnRequestTask(new GTChangeEnemyState());
	}

	public override void Execute(GameManager gm)
	{
		gm.FIM.setBossState(gm.EnemyM.Enemy);
	}

}


//戦場でユニット生成
public class GTCreateUnit : AbstractGameTask
{
	public int UnitID;

	public GTCreateUnit(int unitid)
	{
		UnitID = unitid;
	}
	public static void Send(int unitid)
	{
		GameManager.OnRequestTask(new GTCreateUnit(unitid));
	}

	public override void Execute(GameManager gm)
	{
		// Units spawn only during War, only when the unit allows creation and SetField succeeds.
		if (gm.State.Phase == GameState.GamePhases.War)
		{
			var amng = gm.ArmyM;
			var unit = amng.UnitStates[UnitID];
			if (unit.IsCanCreate)
			{
				if (unit.SetField())
				{
					gm.FIM.spawnHero(unit);
					gm.ArmyM.Army.CreateNum++;
					if (UnitID == 0)
					{
						// Creating unit 0 while the tutorial is at Init advances the tutorial.
						if (gm.State.TutorialPhase == GameState.TutorialPhases.Init)
						{
							GTTutorialNext.Send();//チュートリアル進行
						}

					}

				}
			}
		}
	}

}



//フィールド演出
public class GTFieldAnimation : AbstractGameTask
{
	public int TargetID;
	public int AnimID;
	public int BreakBarrier;
	public GTFieldAnimation(int target, int anim, int breakbarrier = -1)
	{
		TargetID = target;
		AnimID = anim;
		// Field animations wait until the field manager is in standby.
		Type = Types.ToField;
		BreakBarrier = breakbarrier;
	}
	public static void Send(int target, int anim, int breakbarrier = -1)
	{
		GameManager.OnRequestTask(new GTFieldAnimation(target, anim, breakbarrier));
	}



	public override void Execute(GameManager gm)
	{

		switch (TargetID)
		{
			// Target 0 is the boss; targets 1 and 2 are barrier types, passed to the field manager
			// by casting.
			case 0:
				gm.FIM.SetBossOrder((BossState.BossOrder)AnimID);
				break;
			case 1:
			case 2:

				if (BreakBarrier >= 1)
                {
					gm.FIM.SetBarrierOrder((BarrierState.BarrierOrder)AnimID, (BarrierState.BarrierType)BreakBarrier, (BarrierState.BarrierType)TargetID);
				}
				else
                {
					gm.FIM.SetBarrierOrder((BarrierState.BarrierOrder)AnimID, (BarrierState.BarrierType)TargetID);
				}
				
				
				// Anim 0 plays a break sound chosen by BreakBarrier: Magic uses SE_18_1, while
				// Physical and every other value use SE_18_2.
				if (AnimID == 0)
				{
					switch ((BarrierState.BarrierType)BreakBarrier)
					{
						case BarrierState.BarrierType.Magic:
							SE.Play(SE.IDs.SE_18_1);
							break;

						case BarrierState.BarrierType.Physical:
						default:
							SE.Play(SE.IDs.SE_18_2);
							break;
					}

				}


				break;

		}




	}

}



//いつてんかい
public class GTFindBoss : AbstractGameTask
{
	public GTFindBoss() { }

	public static void Send()
	{
		GameManager.OnRequestTask(new GTFindBoss());
	}

	public override void Execute(GameManager gm)
	{
		// Resetting the auto chat timer keeps the automatic chat from covering the discovery line
		// right away.
		gm.ChatM.AutoChatRemaining = ChatManager.AutoChatInterval;

		UIChatData chat = new UIChatData();
		chat.graphicId = 6;
		chat.isNextIcon = false;
		chat.mapId = 1;
		chat.seid = 2;
		chat.text = "ギャー\nみつかったー！！";

		GTSetChat.Send(chat, null);
	}
}





//戦場
public class GTLevelUP : AbstractGameTask
{
	public int UnitID;

	public GTLevelUP(int unitid)
	{
		UnitID = unitid;
	}
	public static void Send(int unitid)
	{
		GameManager.OnRequestTask(new GTLevelUP(unitid));
	}

	public override void Execute(GameManager gm)
	{
		var mng = gm.MoneyM;
		var mon = mng.Money.Val;

		var amng = gm.ArmyM;
		var unit = amng.UnitStates[UnitID];
		// The cost is read before LevelUp, so the price charged is the one that applied at the
		// current level, and nothing is spent if LevelUp returns false.
		var cost = unit.LevelUpCost;
		if (mon >= cost)
		{
			var clv = unit.Level;
			if (unit.LevelUp())
			{
				mng.Spending(cost);
				// The level-up effect is skipped when the unit was level 0, the step that first
				// unlocks it.
				if (clv > 0)
				{
					gm.OLC.LevelUpEffect(UnitID);
				}

				SE.Play(SE.IDs.JIN_10);

			}
		}

	}

}



//てき
public class GTOpenTreasure : AbstractGameTask
{
	/// <summary>
	/// Static, so GTAdEvent can tell which boost the last treasure offered once its movie finishes.
	/// </summary>
	public static TreasureState.Types LastState;

	public TreasureState State;

	public GTOpenTreasure(TreasureState state)
	{
		State = state;
		State.Phase = TreasureState.Phases.None;
	}
	public override void Execute(GameManager gm)
	{

		// Treasure opened outside War is ignored and not counted.
		if (gm.State.Phase == GameState.GamePhases.War)
		{
			gm.State.OpenTreasureCount++;
			switch (State.Type)
			{
				case TreasureState.Types.Damage:
					gm.ChatM.SetChat("勇者は" + State.Value + "人死んでしまった");
					gm.ArmyM.DeathMore((int)State.Value);
					break;
				case TreasureState.Types.EnemyRecovery:
					gm.ChatM.SetChat("魔王は" + State.Value + "回復");
					gm.EnemyM.Recovery(State.Value);
					break;
				case TreasureState.Types.PowerUp:
					// Boost offers pause the battle until the dialog resolves; GTStartMovie or
					// GTCancelMovie follows from the answer.
					gm.Pause = true;
					gm.ChatM.SetChat("勇者よ！広告をみると\n" +
									 "「攻撃アップの薬」\n" +
									 "をやろうぞ");
					GTSetSelectDialog.Send(GTStartMovie.Send, GTCancelMovie.Send, 6, 7);
					LastState = TreasureState.Types.PowerUp;

					break;
				case TreasureState.Types.MoneyUp:
					gm.Pause = true;
					gm.ChatM.SetChat("勇者よ！広告をみると\n" +
						"「収入アップの薬」\n" +
						"をやろうぞ");
					GTSetSelectDialog.Send(GTStartMovie.Send, GTCancelMovie.Send, 6, 7);
					LastState = TreasureState.Types.MoneyUp;
					break;
				default:
					gm.ChatM.SetChat("勇者は" + State.Value + "G手に入れた");
					gm.MoneyM.Income(State.Value);
					break;

			}
		}

	}
}



//動画再生成功
public class GTPlayMovieSuccess : AbstractGameTask
{
	public int State;

	public GTPlayMovieSuccess(int state)
	{
		State = state;
	}
	public static void Send(int state)
	{
		GameManager.OnRequestTask(new GTPlayMovieSuccess(state));
	}

	public override void Execute(GameManager gm)
	{
		SE.Play(SE.IDs.SE_17);
		// A successful movie grants a fixed 20000 income and resumes the battle.
		gm.MoneyM.Income(20000);
		gm.Pause = false;


	}

}




//UI
public class GTSetBalloon : AbstractGameTask
{
	public int BalloonID;

	public GTSetBalloon(int id)
	{
		BalloonID = id;
	}
	public static void Send(int id)
	{
		GameManager.OnRequestTask(new GTSetBalloon(id));
	}

	public override void Execute(GameManager gm)
	{
		// Callers pass -1 to hide the balloon, for example when a turn deals no damage.
		gm.FIM.SetBalloon(BalloonID);
	}
}


//城全番
public class GTSetHomeCastle : AbstractGameTask
{
	public GTSetHomeCastle() { }

	public static void Send()
	{
		GameManager.OnRequestTask(new GTSetHomeCastle());
	}

	public override void Execute(GameManager gm)
	{
		// The castle graphic step follows the money manager's home castle level.
		int id = gm.MoneyM.GetHomeCastleLevel();
		gm.FIM.SetCastleStep(id);
	}
}
