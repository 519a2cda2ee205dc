/*
 * Wipes saved data through the save manager and reloads the Game scene so play restarts from the
 * reset save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GT_Test_ResetData : AbstractGameTask
{
	public GT_Test_ResetData(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GT_Test_ResetData());
	}
	public override void Execute(GameManager gm)
	{
		gm.SaveM.Reset();
		SceneManager.LoadScene("Game");
	}
}
