/*
 * Owns the current SaveData and keeps it in PlayerPrefs under SaveKey. Load reads the record or
 * builds a new one, Update saves every AutoSaveInterval seconds, and Reset replaces the record and
 * saves it. Each save stamps SavedTime, which GetElapsedTime later compares with the clock.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// セーブ・ロード管理
/// </summary>
public class SaveDataManager : MonoBehaviour
{
    public const string SaveKey = "BossLayerData";
    public const float AutoSaveInterval = 15;//15秒ごとに自動セーブする

	public SaveData savedata;
	public float AutoSaveRemaining;


	/// <summary>
	/// Start
	/// </summary>
	void Start ()
	{
		AutoSaveRemaining = AutoSaveInterval;
	}


	/// <summary>
	/// Update
	/// </summary>
	void Update ()
	{
		UpdateAutoSave();
	}


	/// <summary>
	/// AutoSave更新
	/// </summary>
	public void UpdateAutoSave()
	{
		AutoSaveRemaining -= Time.deltaTime;
		if (AutoSaveRemaining <= 0.0f)
		{
			AutoSaveRemaining = AutoSaveInterval;
			Save();
		}
	}


	/// <summary>
	/// ロード
	/// </summary>
	public SaveData Load()
	{
		savedata = DataController.Load<SaveData>(SaveKey);

		// A missing, unreadable or broken record is replaced by a new one. Otherwise the offline
		// gap is computed, and that step also saves at once.
		if (savedata == null || savedata.IsCrash())
		{
			//データがない時、新規作成する
			savedata = new SaveData();
			savedata.Init();
        }
        else
        {
            //経過時間を計算しておく
            GetElapsedTime();
        }

        AutoSaveRemaining = AutoSaveInterval;

		return savedata;
	}


	/// <summary>
	/// セーブ
	/// </summary>
	public void Save()
	{
		savedata.SavedTime = UnbiasedTime.Instance.Now().Ticks;

		DataController.Save<SaveData>(SaveKey, savedata);
	}


	/// <summary>
	/// 経過した時間（秒）
	/// </summary>
	public long GetElapsedTime()
	{
		// Works in whole seconds: saved at 10.9 s and now 25.2 s gives 25 - 10 = 15. A clock
		// earlier than the save gives 0, not a negative gap.
		var savedseconds = savedata.SavedTime / System.TimeSpan.TicksPerSecond;
		var nowseconds = UnbiasedTime.Instance.Now().Ticks / System.TimeSpan.TicksPerSecond;
		var elapsedseconds = (nowseconds - savedseconds);

		if (elapsedseconds < 0) elapsedseconds = 0;

		savedata.ElapsedTime = elapsedseconds;

		//オフライン巻き戻し対策に、ここで上書きしちゃう
		Save();



		return elapsedseconds;
	}


	/// <summary>
	/// リセット
	/// </summary>
	public void Reset()
	{
		savedata = new SaveData();
		savedata.Init();
		Save();
	}
}
