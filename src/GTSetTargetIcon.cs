/*
 * Points the overlay at a target: the icon is set from TargetID, then its position from the
 * current index and the total count. GTStartBriefing sends all zeros.
 */
using UnityEngine;

[System.Serializable]
public class GTSetTargetIcon : AbstractGameTask
{
	public int TargetID;
	public int CurrentIndex;
	public int TargetNum;
	public GTSetTargetIcon(int targetid,int num,int max){
		TargetID = targetid;
		CurrentIndex = num;
		TargetNum = max;
	}
	public static void Send(int targetid,int num,int max){
		GameManager.OnRequestTask(new GTSetTargetIcon(targetid,num,max));
	}
	public override void Execute(GameManager gm)
	{
		gm.OLC.SetTargetIcon(TargetID);
		gm.OLC.SetPosition(CurrentIndex,TargetNum);
	}
}
