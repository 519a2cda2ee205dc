/*
 * Opens the credit dialog found as the CreditDialog child of the overlay controller, after a
 * sound. The steps run in this order: button callback cleared with null, then Show, then Init,
 * with the child looked up again for each.
 */
using UnityEngine;

[System.Serializable]
public class GTSetCredit : AbstractGameTask
{
	public GTSetCredit(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTSetCredit());
	}
	public override void Execute(GameManager gm)
	{
		SE.Play(SE.IDs.SE_01);
		gm.OLC.transform.FindChild("CreditDialog").GetComponent<CreditDialog>().SetButtonEvent(null);
		gm.OLC.transform.FindChild("CreditDialog").GetComponent<CreditDialog>().Show();
		gm.OLC.transform.FindChild("CreditDialog").GetComponent<CreditDialog>().Init();
	}
}
