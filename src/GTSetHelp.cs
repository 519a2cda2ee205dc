/*
 * Plays the menu sound and opens the help dialog through the overlay controller.
 */
using UnityEngine;

[System.Serializable]
public class GTSetHelp : AbstractGameTask
{
	public GTSetHelp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTSetHelp());
	}
	public override void Execute(GameManager gm)
	{
		SE.Play(SE.IDs.SE_01);
		gm.OLC.ShowHelpDialog();
	}
}
