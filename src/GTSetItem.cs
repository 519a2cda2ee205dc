/*
 * Opens the shop with a welcome line; GTSelectItem.Send is the dialog callback, so each tapped
 * item becomes a GTSelectItem task with its ID.
 */
using UnityEngine;

[System.Serializable]
public class GTSetItem : AbstractGameTask
{
	public GTSetItem(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTSetItem());
	}
	public override void Execute(GameManager gm)
	{
		SE.Play(SE.IDs.SE_01);
		gm.OLC.SetShopChat("いらっしゃいませ、王様！\n何をご用命でしょうか？");
		gm.OLC.ShowShopDialog(GTSelectItem.Send);
	}
}
