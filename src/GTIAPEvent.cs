/*
 * Wraps an item ID and an event ID in a serializable task; Send builds one from its arguments and
 * passes it to GameManager.OnRequestTask.
 */
using UnityEngine;

[System.Serializable]
public class GTIAPEvent : AbstractGameTask
{
	public int ItemID;
	public int EventID;
	public GTIAPEvent(int itemid,int eventid){
		ItemID = itemid;
		EventID = eventid;
	}
	public static void Send(int itemid , int eventid){
		GameManager.OnRequestTask(new GTIAPEvent(itemid,eventid));
	}
	public override void Execute (GameManager gm)
	{
	}
}
