/*
 * Shows one island's lock state, name and price, and darkens it with BlackImage while the given
 * money is below that price.
 */
using UnityEngine;
using UnityEngine.UI;

public class IslandButton : MonoBehaviour
{
    public Image LockImage;
    public Image BlackImage;
    public Text NameText;
    public Text CostText;

    public long Cost;

    public void SetState(UIIslandData data)
    {
        LockImage.enabled = data.isLock;
        NameText.text = data.name;
        CostText.text = data.value.ToString() + "Ｇ";
        Cost = data.value;
    }

    public void UpdateCost(long money)
    {
        // Equal money counts as affordable: with money 100 and Cost 100, the overlay is hidden.
        BlackImage.enabled = (money < Cost);
    }
}
