/*
 * Reacts to an item tapped in the shop by setting the clerk's line and, when allowed, opening the
 * confirm dialog for that ID.
 */
using UnityEngine;

[System.Serializable]
public class GTSelectItem : AbstractGameTask
{
	private int ItemID;
	public GTSelectItem(int id){
		ItemID = id;
	}
	public static void Send(int id){
		GameManager.OnRequestTask(new GTSelectItem(id));
	}
	public override void Execute (GameManager gm)
	{
        SE.Play(SE.IDs.SE_01);
		switch(ItemID){
		case 0:
		case 1:
			// Items 0 and 1 need at least GTItemBuy.Value in money to reach the dialog; GTItemBuy
			// repeats the check when the purchase goes through.
			if(gm.MoneyM.Money.Val < GTItemBuy.Value){
				gm.OLC.SetShopChat("王様、申し訳ございません\nお金が足りないようです。");
			}else{
		        gm.OLC.SetShopChat("さすが王様、お目が高い！\nこちらを購入されますか？");
				gm.OLC.ShowShopCheckDialog(ItemID);
			}
			break;
		case 2:
		// Items 2 and 3 are bought through IAPM in GTItemBuy, so their dialog opens without a
		// balance check.
		case 3:
            gm.OLC.SetShopChat("さすが王様、お目が高い！\nこちらを購入されますか？");
            gm.OLC.ShowShopCheckDialog(ItemID);
	        break;
		}
	}
}
