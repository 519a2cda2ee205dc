/*
 * Keeps one persistent background-music player: the first instance loads clips from "Sound/BGM",
 * sets volume and looping per track and registers as the singleton, while later copies destroy
 * themselves. Static Play and Stop do nothing before that registration, and Play ignores a request
 * for the track already current.
 */
using UnityEngine;

public class BGM : AudioManager
{
    static public BGM singleton;

    public enum IDs
    {
        BGM_04,
        BGM_05_1,   //0,36->40.25
        BGM_05_2,
        BGM_06, //0s->7s
        BGM_20, //38s->46s

        JIN_16,

        None
    }
	public IDs CurrentBGM;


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
		
		AudioPath = "Sound/BGM";
		LoadResources();
		
		for (int i = 0; i < Sources.Length; i++)
		{
			Sources[i].volume = 0.4f;

			// Source index i is read as enum value i, so the sources and IDs must stay in the same
			// order; every track loops except JIN_16.
			var id = (IDs)i;
			switch (id)
			{
				default:
					Sources[i].loop = true;
					break;

				case IDs.JIN_16:
					Sources[i].loop = false;
					break;
			}
		}

		singleton = this;
		singleton.CurrentBGM = IDs.None;
	}


	static public void Play(IDs bgmid)
	{
		if (singleton != null)
        {
			if(singleton.CurrentBGM != bgmid)
            {
				singleton.PlayBGM((int)bgmid);
				singleton.CurrentBGM = bgmid;
			}
		}
	}


	static public void Stop()
    {
		if (singleton != null)
		{
			singleton.StopBGM();
			singleton.CurrentBGM = IDs.None;
		}
    }
}
