/*
 * Parameterless task; Send builds one and passes it to GameManager.OnRequestTask.
 */
using UnityEngine;

[System.Serializable]
public class GTUnitAutoCreate : AbstractGameTask
{
	public GTUnitAutoCreate(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTUnitAutoCreate());
	}
	public override void Execute(GameManager gm)
	{
	}
}
