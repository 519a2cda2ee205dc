/*
 * Completes a shop purchase after its confirm dialog: IDs 0 and 1 are paid with in-game money and
 * then queue a power-up task, while IDs 2 and 3 go to the in-app purchase manager.
 */
using UnityEngine;

[System.Serializable]
public class GTItemBuy : AbstractGameTask
{
    /// <summary>
    /// Price of items 0 and 1; GTSelectItem checks the same constant before it opens the confirm
    /// dialog.
    /// </summary>
    public const int Value = 100000;
	private int ItemID;
	public GTItemBuy(int id){
		ItemID = id;
	}
	public static void Send(int id){
		GameManager.OnRequestTask(new GTItemBuy(id));
	}
	public override void Execute (GameManager gm)
	{
		MoneyManager mm = gm.MoneyM;
		// The sound plays before the switch, so it is heard even when money is short or the ID
		// matches no case.
		SE.Play(SE.IDs.SE_17);
		switch(ItemID){
		case 0:
			// Items 0 and 1 cost Value each; when money is short, the purchase silently does
			// nothing.
			if(mm.Money.Val >= Value){
				mm.Spending(Value);
				gm.OLC.SetShopChat("王様、お買い上げ\nありがとうございました！");
				GTItemUsePowerUp.Send();
			}
			break;
		case 1:
			if(mm.Money.Val >= Value){
				mm.Spending(Value);
				gm.OLC.SetShopChat("王様、お買い上げ\nありがとうございました！");
				GTItemUseMoneyUp.Send();
			}
			break;
		case 2:
			// IDs 2 and 3 become IAPM item indexes 0 and 1 and skip the money check.
			gm.IAPM.BuyItem(0);
			break;
		case 3:
			gm.IAPM.BuyItem(1);
            break;
		}
	}
}
