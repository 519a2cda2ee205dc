/*
 * Parameterless task; Send builds one and passes it to GameManager.OnRequestTask.
 */
using UnityEngine;

[System.Serializable]
public class GTUnitAutoAttack : AbstractGameTask
{
	public GTUnitAutoAttack(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTUnitAutoAttack());
	}
	public override void Execute(GameManager gm)
	{
	}
}
