using UnityEngine;

/// <summary>
/// SE
/// </summary>
public class SE : AudioManager
{
    static public SE singleton;

    public enum IDs
    {
        JIN_10,   //ジャリ音 押す時
        SE_01,  //決定音 ボタンを押した時
        SE_02_1,    //決定音（亜空間）
        SE_02_2,    //決定音（亜空間）
        SE_03,  //決定キャンセル音 キャンセル時
        SE_07,  //拾うときの軽い音
        SE_08,  //爆弾出現音
        SE_09,  //敵餌になれ
        SE_11,  //兵士が埋まる
        SE_12,  //兵士が埋まる
        SE_13,  //兵士が埋まる
        SE_14,  //敵爆発
        SE_15,  //背景切り替え雷音
        SE_17,//植物等設置時の音
        SE_18_1,//ベルの音
        SE_18_2,//キャンセルの音
        SE_19,  //レア兵取得
    }


    void Awake()
	{
		Init();
	}


	public void Init()
	{
		//シーンを読み直した時の二つ目は破棄する
		if (singleton != null)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		AudioPath = "Sound/SE";
		LoadResources();
		
		for (int i = 0; i < Sources.Length; i++)
		{
			// Each index is read as an IDs value, so the clips are assumed to load in enum order.
			// The two SE_02 variants play at full volume and the rest at half.
			var se = (IDs)i;
			switch (se)
			{
				case IDs.SE_02_1:
				case IDs.SE_02_2:
                    Sources[i].volume = 1.0f;
                    break;

				default:
					Sources[i].volume = 0.5f;
					break;
			}
		}

		singleton = this;
	}


	/// <summary>
	/// This does nothing until an SE has initialised. Unlike BGM, there is no current-sound check,
	/// so repeated calls replay the sound.
	/// </summary>
	static public void Play(IDs seid)
	{
		if (singleton != null)
		{
			singleton.PlaySE((int)seid);
		}
	}
}
