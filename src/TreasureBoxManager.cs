/*
 * Creates treasure boxes as children of this object, each initialized with its state.
 * DeleteTreasureBox removes all of them at once by destroying every child.
 */
using UnityEngine;

public class TreasureBoxManager : MonoBehaviour
{
    public GameObject TreasureBoxPrefab;

    public void setTreasureBox(TreasureState state)
    {
        GameObject treaBox = Instantiate(TreasureBoxPrefab);
        treaBox.transform.SetParent(transform, false);
        treaBox.GetComponent<TreasureBox>().Init(state);
    }

    public void DeleteTreasureBox()
    {
        foreach (Transform child in gameObject.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
