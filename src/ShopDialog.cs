/*
 * A shop dialog with four item slots. Slots 0 and 1 are always shown, while slots 2 and 3 are
 * in-app purchases shown only when IAPManager is initialized and the network is reachable. Init
 * wires each slot's button to the caller's callback with its slot index and hides the confirm box.
 * Update rechecks the in-app slots every frame while the dialog is open. ShowCheckDialog opens the
 * confirm box beside the chosen slot and stores its id, and OnTouchBuyEvent sends that id as a buy
 * request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopDialog : DialogBase
{
    public delegate void UIEvent(int id = 0);
    private UIEvent openEvent;

    public GameObject[] ShopObjs;

    public Text[] PriceTexts;

    /// <summary>
    /// Y positions of the confirm box, one per slot and indexed by slot id; an id outside 0 to 3
    /// throws.
    /// </summary>
    int[] position = { 128, -61, -258, -454 };

    int targetId;

    void Update()
    {
        CheckInternet();
    }

    /// <summary>
    /// ダイアログ初期化情報
    /// </summary>
    /// <param name="uiEvent"></param>
    public void Init(UIEvent uiEvent)
    {
        for (int i = 0; i < 4; i++)
        {
            // Slot i takes its price from product i-2, so slot 2 uses product 0 and slot 3 uses
            // product 1.
            if (i >= 2)
            {
                if (!IAPManager.IsInitialized)
                {
                    ShopObjs[i].SetActive(false);
                }
                else
                {
                    ShopObjs[i].SetActive(true);
                    var price = PriceTexts[i];
                    var value = IAPManager.GetPrice(i - 2);
                    price.text = value.ToString() + "円";
                }
            }

            // Buttons use one-based names, so slot 0 is "Item1".
            transform.FindChild("Dialog/Panel/Item" + (i + 1)).GetComponent<Button>().onClick.RemoveAllListeners();
            // The copy keeps each listener's own slot, because a for-loop variable is shared
            // across iterations.
            int j = i;
            transform.FindChild("Dialog/Panel/Item" + (i + 1)).GetComponent<Button>().onClick.AddListener(() => uiEvent(j));
        }

        transform.FindChild("Dialog/CheckDialog").gameObject.SetActive(false);


        // ネットに接続していなければ非表示
        NetworkReachability internetReachability = Application.internetReachability;
        // Only NotReachable hides the slots here; any other state keeps the choice made above.
        switch (internetReachability)
        {
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                break;
            case NetworkReachability.NotReachable:
                ShopObjs[2].SetActive(false);
                ShopObjs[3].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 購入を見れなくするチェック
    /// 開始時にできなくて途中でネットつないだり
    /// 初期化できていなかったらまたアクティブにしたり
    /// </summary>
    public void CheckInternet()
    {
        // Does nothing while the dialog is hidden. Both conditions must hold for the in-app slots
        // to show, and this check overrides Init's choice every frame.
        if (dialogObject.activeSelf)
        {
            // ネットに接続していなければ非表示
            if (Application.internetReachability == NetworkReachability.NotReachable || !IAPManager.IsInitialized)
            {
                ShopObjs[2].SetActive(false);
                ShopObjs[3].SetActive(false);
            }
            else
            {
                ShopObjs[2].SetActive(true);
                ShopObjs[3].SetActive(true);
            }
        }
    }

    public void ShowCheckDialog(int id)
    {
        SE.Play(SE.IDs.SE_01);
        // Kept until the next ShowCheckDialog; the buy request uses this value.
        targetId = id;
        transform.FindChild("Dialog/CheckDialog").gameObject.SetActive(true);
        transform.FindChild("Dialog/CheckDialog").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, position[id]);
    }

    public void SetChat(string str)
    {
        transform.FindChild("Dialog/Text").GetComponent<Text>().text = str;
    }

    public void OnTouchBuyEvent()
    {
        // The request is sent before the sound plays and the confirm box closes.
        GTItemBuy.Send(targetId);

        SE.Play(SE.IDs.SE_01);
        transform.FindChild("Dialog/CheckDialog").gameObject.SetActive(false);
    }

    public void OnTouchCancell()
    {
        SE.Play(SE.IDs.SE_01);
        transform.FindChild("Dialog/CheckDialog").gameObject.SetActive(false);
    }
}
