/*
 * Stores yes and no callbacks with their button IDs and forwards all four unchanged to
 * OverlayController.ShowSelectDialog, so a choice dialog can be requested as a task; GTPrincessQ
 * makes the same call directly.
 */
using UnityEngine;

[System.Serializable]
public class GTSetSelectDialog : AbstractGameTask
{
	public SelectDialog.UIEvent OnYes;
	public SelectDialog.UIEvent OnNo;
	public int YesBtnID;
	public int NoBtnID;
	public GTSetSelectDialog(SelectDialog.UIEvent onyes , SelectDialog.UIEvent onno, int yesbtnid , int nobtnid){
		OnYes = onyes;
		OnNo = onno;
		YesBtnID = yesbtnid;
		NoBtnID = nobtnid;
	}
	public static void Send(SelectDialog.UIEvent onyes , SelectDialog.UIEvent onno, int yesbtnid , int nobtnid){
		GameManager.OnRequestTask(new GTSetSelectDialog(onyes , onno, yesbtnid , nobtnid));
	}
	public override void Execute(GameManager gm)
	{
		gm.OLC.ShowSelectDialog(OnYes,OnNo,YesBtnID,NoBtnID);
	}
}
