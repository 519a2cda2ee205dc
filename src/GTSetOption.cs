/*
 * Plays the menu sound and opens the option dialog through the overlay controller.
 */
using UnityEngine;

[System.Serializable]
public class GTSetOption : AbstractGameTask
{
	public GTSetOption(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTSetOption());
	}
	public override void Execute(GameManager gm)
	{
		SE.Play(SE.IDs.SE_01);
		gm.OLC.ShowOptionDialog();
	}
}
