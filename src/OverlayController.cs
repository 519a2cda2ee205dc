/*
 * Runs the on-screen UI. Awake caches the chat, buttons and target icon by child path, and Init
 * supplies the enemy, army and money states. Update then rewrites the status texts and upgrade
 * buttons from those states every frame. Almost every lookup is a FindChild path or a dialog's
 * type name, matching the names GameScene gives. Show methods feed data into a dialog and then
 * open it, and a chat tap is forwarded through the stored chatEvent. Init must run before the
 * first Update, because the states start null.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//画面のUI (チャット、ステータス、ボタン、ダイアログ)
public class OverlayController : MonoBehaviour
{
    public delegate void UIEvent(int id);

    public const float EffectTime = 0.5f;
    //EnemyUnitState.Typesの順
    static readonly string[] EnemyNames = { "魔王", "物理結界", "魔法結界", "階" };

    EnemyState enemy;
    ArmyState army;
    MoneyState money;
    /// <summary>
    /// Stored by SetChat; PlayChatDel calls it with 0 when the chat is tapped.
    /// </summary>
    UIEvent chatEvent;

    ChatWindow chatWindow;
    ChatButton chatButton;
    GameObject buttons;
    UICharacter targetIcon;

    void Awake()
    {
        // These paths match the names from GameScene.BuildOverlay; a renamed node makes FindChild
        // return null and GetComponent fail.
        chatWindow = transform.FindChild("Chat").GetComponent<ChatWindow>();
        chatButton = transform.FindChild("Chat/Button").GetComponent<ChatButton>();
        buttons = transform.FindChild("Buttons").gameObject;
        targetIcon = transform.FindChild("Target/Icon").GetComponent<UICharacter>();
    }

    public void Init(EnemyState enemy, ArmyState army, MoneyState money)
    {
        this.enemy = enemy;
        this.army = army;
        this.money = money;
    }

    void Update()
    {
        UpdateStatus();
        UpdateButtons();
    }

    void UpdateStatus()
    {
        // For example, 120 gold with a 500 cap shows "120 / 500G".
        SetText("Status/Money", money.Val + " / " + money.ValMax + "G");
        SetText("Status/MoneyUp", "+" + money.IncreasesValue + "G/秒");
        string power = string.Empty;
        if (army.IsPowerUp)
        {
            // The trailing space is removed by the Trim below when only the attack boost is
            // active.
            power += "攻撃2倍 " + army.PowerUpRemainingText + " ";
        }
        if (money.IsPowerUp)
        {
            power += "収入2倍 " + money.PowerUpRemainingText;
        }
        SetText("Status/PowerUp", power.Trim());
        string hp = string.Empty;
        // Units is null before enemy setup, and Phase can run past the list after the last enemy;
        // both cases clear the HP text.
        if (enemy.Units != null && enemy.Phase < enemy.Units.Count)
        {
            hp = EnemyNames[(int)enemy.CurrentEnemy.Type] + " HP " + enemy.HP + " / " + enemy.HPMax;
        }
        SetText("Status/Enemy", hp);
    }

    //ユニットはIsCanLevelUp、お金はMoneyStateの条件でだけ押せる
    void UpdateButtons()
    {
        // While SetButtonActive(false) has hidden the buttons, all per-frame button work is
        // skipped.
        if (!buttons.activeSelf)
        {
            return;
        }
        // Unit 0 drives the Attack button, e.g. CreateNum 2 and NumMax 5 show "出撃 2/5".
        UnitState hero = army.UnitStates[0];
        SetText("Buttons/Attack/Text", "出撃 " + hero.CreateNum + "/" + hero.NumMax);
        for (int i = 0; i < army.UnitStates.Length; i++)
        {
            UnitState unit = army.UnitStates[i];
            // A negative NextLevel means the unit is maxed, so MAX replaces the cost.
            string cost = unit.NextLevel < 0 ? "MAX" : unit.LevelUpCost + "G";
            SetText("Buttons/Unit" + i + "/Text", unit.UnitName + " Lv" + unit.Level + " " + cost);
            // Enabled only while IsCanLevelUp is true; the money buttons follow MoneyState's flags
            // the same way.
            SetInteractable("Buttons/Unit" + i, unit.IsCanLevelUp);
        }
        SetText("Buttons/MaxUp/Text", "上限アップ " + money.LevelUpMaxCost + "G");
        SetInteractable("Buttons/MaxUp", money.IsCanLevelUpMax);
        SetText("Buttons/IncreasesUp/Text", "収入アップ " + money.LevelUpIncreasesCost + "G");
        SetInteractable("Buttons/IncreasesUp", money.IsCanLevelUpIncreases);
    }

    void SetText(string path, string text)
    {
        // Searches the hierarchy by path on every call, which runs many times per frame.
        transform.FindChild(path).GetComponent<Text>().text = text;
    }

    void SetInteractable(string path, bool interactable)
    {
        transform.FindChild(path).GetComponent<Button>().interactable = interactable;
    }

    public void SetChat(UIChatData data, UIEvent onTap)
    {
        chatEvent = onTap;
        chatWindow.SetText(data.graphicId, data.mapId, data.text, data.isNextIcon, data.seid);
        // The button is told whether a tap handler exists; a null onTap gives false.
        chatButton.SetButton(data, onTap != null);
    }

    public void PlayChatDel()
    {
        if (chatEvent != null)
        {
            chatEvent(0);
        }
    }

    public void SetButtonActive(bool active)
    {
        buttons.SetActive(active);
    }

    public void SetTargetIcon(int id)
    {
        targetIcon.SetCharacter(id);
    }

    public void SetPosition(int index, int max)
    {
        // With max 0 or less the text is cleared; otherwise index 3 and max 10 show "3/10".
        SetText("Target/Text", max > 0 ? index + "/" + max : string.Empty);
    }

    public void LevelUpEffect(int unitId)
    {
        StartCoroutine(IEEffect("Buttons/Unit" + unitId + "/Effect"));
    }

    //0: 上限アップ、1: 収入アップ
    public void MoneyLevelUpEffect(int kind)
    {
        // Any kind other than 0 animates the IncreasesUp effect.
        StartCoroutine(IEEffect(kind == 0 ? "Buttons/MaxUp/Effect" : "Buttons/IncreasesUp/Effect"));
    }

    IEnumerator IEEffect(string path)
    {
        GameObject effect = transform.FindChild(path).gameObject;
        effect.SetActive(true);
        // The Effect label stays shown for EffectTime (0.5 s) and is then hidden again.
        yield return new WaitForSeconds(EffectTime);
        effect.SetActive(false);
    }

    T Dialog<T>() where T : DialogBase
    {
        // Finds the dialog root named after the type, e.g. "ShopDialog".
        return transform.FindChild(typeof(T).Name).GetComponent<T>();
    }

    //閉じるボタンを付けて開く
    void Open(DialogBase dialog, DialogBase.ButtonEvent onClose = null)
    {
        // With no onClose given, a null handler is passed to the dialog.
        dialog.SetButtonEvent(onClose);
        dialog.Show();
    }

    public void ShowIslandDialog(UIIslandData[] data)
    {
        Dialog<IslandDialog>().Init(data, money);
        //リストに入れないので、メニューのダイアログを開いても閉じない
        DialogBase.CloseDialogList();
        Dialog<IslandDialog>().dialogObject.SetActive(true);
    }

    public void CloseIslandDialog()
    {
        Dialog<IslandDialog>().Close();
    }

    public void ShowCompleteDialog(UICompleteData data)
    {
        Dialog<CompleteDialog>().Init(data);
        // The data's onTouchButton becomes the complete dialog's close handler.
        Open(Dialog<CompleteDialog>(), data.onTouchButton);
    }

    public void ShowSelectDialog(SelectDialog.UIEvent yes, SelectDialog.UIEvent no, int yesId, int noId)
    {
        Dialog<SelectDialog>().Init(yes, no, yesId, noId);
        // Show is called without SetButtonEvent, since this dialog was built with no close button.
        Dialog<SelectDialog>().Show();
    }

    public void ShowShopDialog(ShopDialog.UIEvent onSelect)
    {
        Dialog<ShopDialog>().Init(onSelect);
        Open(Dialog<ShopDialog>());
    }

    public void ShowShopCheckDialog(int id)
    {
        Dialog<ShopDialog>().ShowCheckDialog(id);
    }

    public void SetShopChat(string text)
    {
        Dialog<ShopDialog>().SetChat(text);
    }

    public void ShowAchievementDialog(UIAchievementData[] data)
    {
        Dialog<AchievementDialog>().Init(data);
        Open(Dialog<AchievementDialog>());
    }

    public void ShowHimeDialog(UIPrincessData[] data)
    {
        Dialog<HimeDialog>().Init(data);
        Open(Dialog<HimeDialog>());
    }

    public void ShowHelpDialog()
    {
        // Help is opened first and initialized after, the reverse of the other dialogs.
        Open(Dialog<HelpDialog>());
        Dialog<HelpDialog>().Init();
    }

    public void ShowOptionDialog()
    {
        Open(Dialog<OptionDialog>());
    }
}
