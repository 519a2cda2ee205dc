/*
 * Builds the whole Game scene in code. It creates root objects for camera, CSV, audio and
 * purchases; one GameManager object that carries every manager component; the field hierarchy; and
 * the UI overlay. Last it registers the list-row prefabs. Small helpers create plain and UI
 * GameObjects, labels and buttons, and wire taps to static GT...Send calls or dialog methods. Node
 * names matter, because OverlayController and the dialogs find children by path such as
 * "Buttons/Unit0/Text" or by the dialog type name, so renaming a node here breaks those lookups.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//Gameシーン: シーンとプレハブが持っていたオブジェクト、インスペクターの設定とボタンのイベント
public static class GameScene
{
    /// <summary>
    /// Each string becomes one label under the help dialog's pages. The array length, five here,
    /// also sets HelpDialog.maxPage and the number of page icons.
    /// </summary>
    static readonly string[] HelpPages =
    {
        "「出撃」で勇者を送り出すのじゃ。\n勇者は結界にぶつかって\n壊していくぞ。",
        "結界の先の階と魔王は\n中に入った仲間が毎秒攻撃するぞ。\n魔王にトドメを刺せるのは\n勇者だけじゃ。",
        "お金は毎秒たまるぞ。\n「上限アップ」でためられる額が\n「収入アップ」で毎秒の収入が\n増えるのじゃ。",
        "仲間のボタンでレベルアップじゃ。\n戦士たちは自分で出撃するぞ。\n遊び人は賢者になるらしい。",
        "宝箱はタップで開けるのじゃ。\nひとつの島で姫を4人助けると\n次の島に行けるぞ。",
    };

    /// <summary>
    /// The index decides the price label: entries 0 and 1 show GTItemBuy.Value with a "G" suffix,
    /// and entries 2 and 3 get an empty price text.
    /// </summary>
    static readonly string[] ShopItems = { "攻撃アップの薬 3分", "収入アップの薬 3分", "攻撃アップの薬 30分", "収入アップの薬 30分" };

    public static void Build()
    {
        // Root objects have no parent; each gets its components at creation through Node.
        Node("Main Camera", null, typeof(Camera), typeof(CameraManager));
        Node("CSVManager", null, typeof(CSVManager));
        Node("BGM", null, typeof(BGM));
        Node("SE", null, typeof(SE));
        Node("IAP", null, typeof(IAPManager));
        // The GameManager object exists first so that the field and the overlay built next can be
        // stored in its FIM and OLC fields.
        GameManager gm = BuildGameManager();
        gm.FIM = BuildField();
        gm.OLC = BuildOverlay();
        BuildListNodes();
    }

    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        // The GameObject constructor adds every listed component at creation. A null parent leaves
        // the object at the scene root, and SetParent with false keeps its local position and
        // scale.
        GameObject obj = new GameObject(name, components);
        if (parent != null)
        {
            obj.transform.SetParent(parent, false);
        }
        return obj;
    }

    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Every UI node is created with a RectTransform before its other components are added one
        // by one.
        GameObject obj = Node(name, parent, typeof(RectTransform));
        foreach (Type type in components)
        {
            obj.AddComponent(type);
        }
        return obj;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, UnityAction onTap)
    {
        Button button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // Passing null leaves onClick empty. The chat button gets its listener after its
        // ChatButton exists, and the close, Yes/No and row buttons get none here.
        if (onTap != null)
        {
            button.onClick.AddListener(onTap);
        }
        return button;
    }

    static UICharacter Character(string name, Transform parent)
    {
        UICharacter character = UI(name, parent, typeof(Image), typeof(UICharacter)).GetComponent<UICharacter>();
        // Two null slots, so indexes 0 and 1 of characterSprites are in range before any sprite is
        // assigned.
        character.characterSprites = new Sprite[2];
        return character;
    }

    static GameManager BuildGameManager()
    {
        // All managers share one object, so each GetComponent below finds its component on obj and
        // stores it in the matching GameManager field.
        GameObject obj = Node("GameManager", null, typeof(GameManager), typeof(ArmyManager), typeof(EnemyManager),
            typeof(MoneyManager), typeof(SaveDataManager), typeof(ChatManager), typeof(TreasureController),
            typeof(AchievementManager), typeof(OpeningManager), typeof(EndingManager), typeof(StageSelectManager),
            typeof(AdvertisementManager));
        GameManager gm = obj.GetComponent<GameManager>();
        gm.ArmyM = obj.GetComponent<ArmyManager>();
        gm.EnemyM = obj.GetComponent<EnemyManager>();
        gm.MoneyM = obj.GetComponent<MoneyManager>();
        gm.SaveM = obj.GetComponent<SaveDataManager>();
        gm.ChatM = obj.GetComponent<ChatManager>();
        gm.TreasurC = obj.GetComponent<TreasureController>();
        gm.AchievementM = obj.GetComponent<AchievementManager>();
        gm.OPM = obj.GetComponent<OpeningManager>();
        gm.EDM = obj.GetComponent<EndingManager>();
        gm.SSM = obj.GetComponent<StageSelectManager>();
        gm.ADM = obj.GetComponent<AdvertisementManager>();
        return gm;
    }

    static FieldManager BuildField()
    {
        FieldManager field = Node("Field", null, typeof(FieldManager)).GetComponent<FieldManager>();
        // The castle carries SpriteCharacter and KingCastle, and its Hero child is what
        // FieldManager's castle events show, hide and move.
        field.Castle = Node("Castle", field.transform, typeof(SpriteRenderer), typeof(SpriteCharacter), typeof(KingCastle));
        field.Castle.GetComponent<SpriteCharacter>().characterSprites = new Sprite[2];
        field.CastleHero = Node("Hero", field.Castle.transform, typeof(SpriteRenderer));
        field.Battle = Node("Battle", field.transform);
        Transform battle = field.Battle.transform;
        field.HomeCastle = Node("HomeCastle", battle, typeof(SpriteRenderer));
        field.Boss = Node("Boss", battle, typeof(SpriteRenderer), typeof(BossState)).GetComponent<BossState>();
        // Placed at WalkSpeed × WalkTime = 100 × 3 = 300 units up, the distance a hero walks
        // before Hero.Update reports its arrival; the barrier shares this spot.
        field.Boss.transform.localPosition = new Vector3(0, Hero.WalkSpeed * Hero.WalkTime, 0);
        field.Barrier = Node("Barrier", battle, typeof(SpriteRenderer), typeof(BarrierState)).GetComponent<BarrierState>();
        field.Barrier.transform.localPosition = field.Boss.transform.localPosition;
        field.Spawn = Node("HeroSpawn", battle, typeof(HeroSpawn)).GetComponent<HeroSpawn>();
        // The hero template includes an Animator because Hero.Update scales its walk by
        // Animator.speed and would fail without one.
        field.Spawn.heroPrefab = Player.Prefab(Node("Hero", null, typeof(SpriteRenderer), typeof(Animator), typeof(Hero)));
        field.TreasureBoxes = Node("TreasureBoxes", battle, typeof(TreasureBoxManager)).GetComponent<TreasureBoxManager>();
        field.TreasureBoxes.TreasureBoxPrefab = TreasureBoxPrefab();
        field.Balloon = Node("Balloon", battle, typeof(SpriteRenderer));
        field.FightBalloon = Node("FightBalloon", battle, typeof(SpriteRenderer));
        field.CoffinPrefab = Player.Prefab(Node("Coffin", null, typeof(SpriteRenderer)));
        return field;
    }

    static GameObject TreasureBoxPrefab()
    {
        GameObject box = Node("TreasureBox", null, typeof(SpriteRenderer), typeof(TreasureBox));
        TreasureBox treasure = box.GetComponent<TreasureBox>();
        treasure.BoxImage = box.GetComponent<SpriteRenderer>();
        // Two sprites named box_close and box_open, in that order.
        treasure.BoxSprites = new Sprite[] { new Sprite { name = "box_close" }, new Sprite { name = "box_open" } };
        // Built without a parent and without a listener. It gets TrackingUI and a MoneyText/Text
        // label child before it becomes the box's BtnUIPrefab.
        Button button = Btn("TreasureBoxButton", null, null);
        button.gameObject.AddComponent<TrackingUI>();
        Label("Text", UI("MoneyText", button.transform).transform);
        treasure.BtnUIPrefab = Player.Prefab(button.gameObject);
        return Player.Prefab(box);
    }

    static OverlayController BuildOverlay()
    {
        OverlayController olc = UI("Overlay", null, typeof(OverlayController)).GetComponent<OverlayController>();
        // OverlayController.Awake looks up "Chat", "Chat/Button", "Buttons" and "Target/Icon"
        // under this transform, so those children must keep these names.
        Transform overlay = olc.transform;

        Transform chat = UI("Chat", overlay, typeof(ChatWindow)).transform;
        Label("Text", chat);
        UI("map", chat, typeof(Image));
        UI("NextImage", chat, typeof(Image));
        Character("Image", chat);
        Button chatTap = Btn("Button", chat, null);
        // ChatButton receives the window, its own image and the overlay, and its OnTapButton
        // becomes the click listener below.
        ChatButton chatButton = chatTap.gameObject.AddComponent<ChatButton>();
        chatButton.chatWindow = chat.GetComponent<ChatWindow>();
        chatButton.BtnImage = chatTap.GetComponent<Image>();
        chatButton.ovct = olc;
        chatTap.onClick.AddListener(chatButton.OnTapButton);

        // These four labels are rewritten every frame by OverlayController.UpdateStatus through
        // "Status/..." paths.
        Transform status = UI("Status", overlay).transform;
        Label("Money", status);
        Label("MoneyUp", status);
        Label("PowerUp", status);
        Label("Enemy", status);
        Transform target = UI("Target", overlay).transform;
        Character("Icon", target);
        Label("Text", target);

        Transform buttons = UI("Buttons", overlay).transform;
        // The child Text is the "Buttons/Attack/Text" that UpdateButtons writes to; a tap sends
        // GTCreateUnit with unit 0.
        Label("Text", Btn("Attack", buttons, delegate { GTCreateUnit.Send(0); }).transform);
        // Creates Unit0 to Unit4. UpdateButtons looks up "Buttons/Unit" + i for every entry of
        // army.UnitStates, so that array must not have more than five entries.
        for (int i = 0; i < 5; i++)
        {
            // Copies i so each delegate captures its own value; capturing the shared loop variable
            // would make every button send 5.
            int id = i;
            UpgradeButton("Unit" + i, buttons, delegate { GTLevelUP.Send(id); });
        }
        // The names MaxUp and IncreasesUp are matched by UpdateButtons and MoneyLevelUpEffect.
        UpgradeButton("MaxUp", buttons, GTItemUseMoneyMaxUp.Send);
        UpgradeButton("IncreasesUp", buttons, GTItemUseMoneyLevelUp.Send);

        Transform menu = UI("Menu", overlay).transform;
        Btn("Shop", menu, GTSetItem.Send);
        Btn("Achievement", menu, GTSetAchievement.Send);
        Btn("Princess", menu, GTSetPrincess.Send);
        Btn("Help", menu, GTSetHelp.Send);
        Btn("Option", menu, GTSetOption.Send);
        UI("TreasureBoxUILayer", overlay);

        BuildIslandDialog(overlay);
        // The select dialog has no close button; its Yes and No buttons sit in its content object.
        Transform select = NewDialog<SelectDialog>(overlay, false).dialogObject.transform;
        Btn("Yes", select, null);
        Btn("No", select, null);
        BuildShopDialog(overlay);

        AchievementDialog achievement = NewDialog<AchievementDialog>(overlay);
        achievement.IsShowAdd = true;
        achievement.openSprite = new Sprite { name = "achievement_open" };
        achievement.closeSprite = new Sprite { name = "achievement_close" };
        // Adds the Scroll View/Viewport/Content chain under the dialog content.
        ScrollView(achievement.dialogObject.transform);

        HimeDialog hime = NewDialog<HimeDialog>(overlay);
        hime.IsShowAdd = true;
        Label("Message", hime.dialogObject.transform);
        Character("Character", hime.dialogObject.transform);
        ScrollView(hime.dialogObject.transform);

        BuildHelpDialog(overlay);
        OptionDialog option = NewDialog<OptionDialog>(overlay);
        Btn("Credit", option.dialogObject.transform, GTSetCredit.Send);
        Btn("Reset", option.dialogObject.transform, GT_Test_ResetData.Send);
        // The credit dialog holds only this fixed text label beside its close button.
        Label("Text", NewDialog<CreditDialog>(overlay).dialogObject.transform, "クレジット\n\n最後まで遊んでくれて\nありがとう！");

        // The complete dialog gets the princess image, text lines and a CoffinLine row holding
        // CoffinText.
        Transform complete = NewDialog<CompleteDialog>(overlay).dialogObject.transform;
        Character("Princess", complete);
        Label("Text", complete);
        Label("PrincessText", complete);
        Label("CoffinText", UI("CoffinLine", complete).transform);
        Label("BossText", complete);
        return olc;
    }

    static void UpgradeButton(string name, Transform parent, UnityAction onTap)
    {
        Transform button = Btn(name, parent, onTap).transform;
        Label("Text", button);
        // The Effect label starts hidden; OverlayController's IEEffect shows it for 0.5 s on a
        // level-up.
        Label("Effect", button, "LEVEL UP!").gameObject.SetActive(false);
    }

    //ルートは表示したまま、子のDialogをShowで表示する
    static T NewDialog<T>(Transform overlay, bool closeButton = true) where T : DialogBase
    {
        // The root is named after the dialog type, which OverlayController.Dialog<T> uses to find
        // it. The visible content is the child "Dialog", which starts inactive.
        T dialog = UI(typeof(T).Name, overlay, typeof(T)).GetComponent<T>();
        dialog.dialogObject = UI("Dialog", dialog.transform);
        dialog.dialogObject.SetActive(false);
        if (closeButton)
        {
            // The close button is always named "Button" and is added only when closeButton is
            // true.
            Btn("Button", dialog.dialogObject.transform, null);
        }
        return dialog;
    }

    static void ScrollView(Transform dialog)
    {
        UI("Content", UI("Viewport", UI("Scroll View", dialog).transform).transform);
    }

    static void BuildIslandDialog(Transform overlay)
    {
        IslandDialog island = NewDialog<IslandDialog>(overlay, false);
        // Eight island buttons are built. Each tap delegate captures its own copied id, so Island3
        // calls island.OnTap(3).
        island.IslandBtns = new IslandButton[8];
        for (int i = 0; i < island.IslandBtns.Length; i++)
        {
            int id = i;
            Button button = Btn("Island" + i, island.dialogObject.transform, delegate { island.OnTap(id); });
            IslandButton islandButton = button.gameObject.AddComponent<IslandButton>();
            islandButton.NameText = Label("Name", button.transform);
            islandButton.CostText = Label("Cost", button.transform);
            islandButton.LockImage = UI("Lock", button.transform, typeof(Image)).GetComponent<Image>();
            islandButton.BlackImage = UI("Black", button.transform, typeof(Image)).GetComponent<Image>();
            island.IslandBtns[i] = islandButton;
        }
    }

    static void BuildShopDialog(Transform overlay)
    {
        ShopDialog shop = NewDialog<ShopDialog>(overlay);
        Transform dialog = shop.dialogObject.transform;
        Label("Text", dialog);
        Transform panel = UI("Panel", dialog).transform;
        shop.ShopObjs = new GameObject[ShopItems.Length];
        shop.PriceTexts = new Text[ShopItems.Length];
        for (int i = 0; i < ShopItems.Length; i++)
        {
            Button item = Btn("Item" + (i + 1), panel, null);
            Label("Name", item.transform, ShopItems[i]);
            // The first two items show GTItemBuy.Value plus "G"; items 2 and 3 get an empty price
            // text.
            shop.PriceTexts[i] = Label("Price", item.transform, i < 2 ? GTItemBuy.Value + "G" : string.Empty);
            shop.ShopObjs[i] = item.gameObject;
        }
        // The CheckDialog confirmation row wires Buy and Cancel straight to the shop's handlers.
        Transform check = UI("CheckDialog", dialog).transform;
        Btn("Buy", check, shop.OnTouchBuyEvent);
        Btn("Cancel", check, shop.OnTouchCancell);
    }

    static void BuildHelpDialog(Transform overlay)
    {
        HelpDialog help = NewDialog<HelpDialog>(overlay);
        Transform dialog = help.dialogObject.transform;
        // Page labels go under a nested page/page pair, with icons in a separate Icons node.
        Transform pages = UI("page", UI("page", dialog).transform).transform;
        Transform icons = UI("Icons", dialog).transform;
        help.maxPage = HelpPages.Length;
        help.pageIcons = new GameObject[HelpPages.Length];
        help.currentPageSprite = new Sprite { name = "page_current" };
        help.otherPageSprite = new Sprite { name = "page_other" };
        for (int i = 0; i < HelpPages.Length; i++)
        {
            Label("Page" + i, pages, HelpPages[i]);
            // One Image icon per page, stored in pageIcons in the same order as the labels.
            help.pageIcons[i] = UI("Icon" + i, icons, typeof(Image));
        }
        // Next and Prev call the help dialog's paging methods directly.
        Btn("Next", dialog, help.NextPage);
        Btn("Prev", dialog, help.PrevPage);
    }

    //実績・姫の一覧の一行 (Resourcesのプレハブ)
    static void BuildListNodes()
    {
        // The row template is a UI Image with a Text child.
        GameObject achievement = UI("DialogAchievementNode", null, typeof(Image));
        Label("Text", achievement.transform);
        Player.Prefab(achievement, "Prefabs/DialogAchievementNode");

        // The princess row is a button with an Image that also carries UICharacter, plus a Text
        // child.
        Button princess = Btn("DialogPrincessNode", null, null);
        UI("Image", princess.transform, typeof(Image), typeof(UICharacter));
        Label("Text", princess.transform);
        Player.Prefab(princess.gameObject, "Prefabs/DialogPrincessNode");
    }
}
