/*
 * An island selection dialog. Init fills the buttons from data and keeps a money reference, Update
 * rechecks affordability every frame, and a tap sends a departure request with the island id.
 */
using UnityEngine;

public class IslandDialog : DialogBase
{
    public MoneyState Money;
    public IslandButton[] IslandBtns;

    void Update()
    {
        UpdateCost();
    }

    public void Init(UIIslandData[] uiIslandData, MoneyState money)
    {
        Money = money;

        // Extra data entries or extra buttons are ignored; only matching pairs are filled.
        for(int i = 0; i < uiIslandData.Length && i < IslandBtns.Length; i++)
        {
            IslandBtns[i].SetState(uiIslandData[i]);
            // Starts from money 0, so any button with a positive cost stays dark until Update runs
            // with Money.
            IslandBtns[i].UpdateCost(0);
        }
    }

    public void UpdateCost()
    {
        if(Money != null)
        {
            // Covers every button, including ones Init skipped; those keep Cost 0 and darken only
            // if Money.Val is negative.
            for (int i = 0; i < IslandBtns.Length; i++)
            {
                IslandBtns[i].UpdateCost(Money.Val);
            }
        }
    }

    public void OnTap(int id)
    {
        GTStartDeparture.Send(id);
    }
}
