// The scene builders: each creates the objects that the scripts of its scene look up or are
// handed, adds the components and sets their inspector fields, with blank placeholders for art
// and sound. Prefabs are built the same way and kept out of the running scene.
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// These are the scene names of the stage levels. GameHost registers each of them with Stage,
	/// the main page's loading page picks among them, and Stage treats the second name as the
	/// protecting mission.
	/// </summary>
	public static readonly string[] stages = { "StageBG1", "StageBG2" };

	/// <summary>
	/// localPosition is zeroed after parenting, so a child sits at its parent's origin.
	/// active=false creates the object switched off before callers add their components.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the world position, not the local one, and returns the same object so it can wrap Make,
	/// as in At(Make("Client"), 24f, 0f, 2.5f).
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z) {
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the label component; callers take .gameObject when a field wants the object.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "", bool active = true) {
		UILabel label = Make(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, GameObject parent = null, bool active = true) {
		GameObject go = Make(name, parent, active);
		go.AddComponent<UIPanel>();
		return go;
	}

	/// <summary>
	/// Every button gets a BoxCollider, which GameHost's Touch and hit check before they deliver
	/// anything. With a target, a UIButtonMessage sends the named function to that target.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target = null, string function = null) {
		GameObject go = Make(name, parent);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIImageButton>().disabledSprite = "btn06_disabled";
		if (target != null) Forward(go, target, function);
		return go;
	}

	/// <summary>
	/// Each call adds another UIButtonMessage, so one button can carry several, as each shop item
	/// does.
	/// </summary>
	static void Forward(GameObject button, GameObject target, string function) {
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
	}

	/// <summary>
	/// Effects start inactive, with a particle system and its renderer.
	/// </summary>
	static GameObject Effect(string name, GameObject parent) {
		GameObject go = Make(name, parent, false);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleSystemRenderer>();
		return go;
	}

	/// <summary>
	/// An empty clip that carries only its name.
	/// </summary>
	static AudioClip Clip(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Reads the whole file from the Data folder next to the running assembly. A missing file
	/// throws while the scene is being built.
	/// </summary>
	static TextAsset Text(string file) {
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
	}

	// The loading page: fades in, then picks one of listOfBG and fills its bar while it loads.
	static GameObject LoadingPage(bool active, string[] listOfBG) {
		GameObject page = Panel("LoadingScreen", null, active);
		Label("LoadingText", page, "Loading...");
		// The bar starts inactive, and its foreground is a child of the bar itself.
		UISlider bar = Make("LoadingBar", page, false).AddComponent<UISlider>();
		bar.foreground = Make("LoadingBarForeground", bar.gameObject).transform;
		LoadingPageScript loading = page.AddComponent<LoadingPageScript>();
		loading._loadingBar = bar;
		loading.listOfBG = listOfBG;
		return page;
	}

	/// <summary>
	/// The two page names Notice and Main must match names registered in GameHost.Start.
	/// </summary>
	public static void Logo() {
		GameObject logo = Panel("Logo");
		Label("LogoText", logo, "A Studio Production");
		logo.AddComponent<LoadingForLogoScript>().nameOfPage = new string[] { "Notice", "Main" };
	}

	public static void Notice() {
		GameObject notice = Panel("Notice");
		Label("NoticeText", notice, "Notice: new stages are on their way!");
		// Notice hands over to Main, the name registered for MainPage.
		notice.AddComponent<NoticeScript>().nameOfPage = "Main";
	}

	/// <summary>
	/// Builds the main menu under a "UI Root (2D)" object, which the popups' OK buttons target and
	/// several scripts receive. The shops, credits, coin shop, notices and loading page start
	/// inactive, and the open command can show them because it searches inactive objects.
	/// </summary>
	public static void MainPage() {
		GameObject uiRoot = Make("UI Root (2D)");
		// CommonInfoStorage sits at the scene root, outside the UI root.
		GameObject common = Make("CommonInfoStorage");
		common.AddComponent<MainPageCommonInfoScript>();
		common.AddComponent<DataManagerScript>();

		GameCoinManagerScript bbq = Make("BBQManager", uiRoot).AddComponent<GameCoinManagerScript>();
		bbq._labelOfNumOfBBQ = Label("NumOfBBQ", bbq.gameObject);
		bbq._labelOfRemainedTime = Label("TimeToNextBBQ", bbq.gameObject);

		PlayerAssetsScript assets = Make("AnchorOfPlayerAssets", uiRoot).AddComponent<PlayerAssetsScript>();
		assets.goldLabel = Label("Gold", assets.gameObject).gameObject;
		// The added-amount labels start hidden, and each carries its own AddingAmountScript.
		assets.addingAmountOfBBQ = Label("AddedBBQ", assets.gameObject, "", false);
		assets.addingAmountOfBBQ.gameObject.AddComponent<AddingAmountScript>();
		assets.addingAmountOfGold = Label("AddedGold", assets.gameObject, "", false);
		assets.addingAmountOfGold.gameObject.AddComponent<AddingAmountScript>();

		FrontEndUIManagerScript ui = uiRoot.AddComponent<FrontEndUIManagerScript>();
		ui.noticeAboutLackMoney = PopUpNotice("NoticeOfLackOfGold", "Not enough gold.", uiRoot);
		ui.noticeAboutOutOfGameCoin = PopUpNotice("NoticeOfOutOfBBQ", "Out of BBQ! Wait for the next one.", uiRoot);
		ui.coinShop = CoinShop(uiRoot);

		GameObject exit = Button("ExitBtn", uiRoot);
		exit.AddComponent<ExitGameScript>();
		// The loading page is built hidden and offers the stage names as its backgrounds.
		GameObject loading = LoadingPage(false, stages);
		GameObject start = Button("StartBtn", uiRoot);
		// The start button carries the coin check, the loading-page display and StageManagerScript
		// together. The checker also gets the exit button, the BBQ manager and the root.
		GameCoinCheckerScript checker = start.AddComponent<GameCoinCheckerScript>();
		checker.startBtn = start;
		checker.exitBtn = exit;
		checker.gameCoinManager = bbq.gameObject;
		checker.uiRoot = uiRoot;
		// The "-1 BBQ" label is a child of the start button and starts hidden.
		checker.DecreaseAGameCoin = Label("DecreaseAGameCoin", start, "-1 BBQ", false).gameObject;
		start.AddComponent<DisplayLoadingPageScript>().loadingScreen = loading;
		start.AddComponent<StageManagerScript>();

		EquipmentShop(uiRoot);
		UpgradeShop(uiRoot);
		ItemShop(uiRoot);
		Missions(uiRoot);

		// Credits start hidden. Their scrolling list is a draggable panel that
		// CreditsControllerScript receives as _dp.
		GameObject credits = Make("Credits", uiRoot, false);
		GameObject creditsList = Panel("CreditsList", credits);
		UIDraggablePanel creditsPanel = creditsList.AddComponent<UIDraggablePanel>();
		Label("CreditsText", creditsList, "Thanks for playing!");
		credits.AddComponent<CreditsControllerScript>()._dp = creditsPanel;

		ScoreBarScript scoreBar = Make("ScoreBar", uiRoot).AddComponent<ScoreBarScript>();
		scoreBar.scoreBar = Panel("ScoreBarBack", scoreBar.gameObject);
		scoreBar.scoreLabel = Label("BestScore", scoreBar.gameObject).gameObject;
		scoreBar.fadeInDurationOfScoreBar = 0.5f;
		scoreBar.fadeInDurationOfScoreLabel = 0.5f;

		// Three cards sit 200 units apart along x, matching the collider width of 200 given to
		// SnappingDraggablePanelScript. StageCard1 is at x=0, StageCard2 at 200 and StageCard3 at
		// 400.
		GameObject stageCards = Panel("StageDraggablePanel", uiRoot);
		stageCards.AddComponent<UIDraggablePanel>();
		stageCards.AddComponent<SnappingDraggablePanelScript>().colliderWidthOfDraggablePanel = 200f;
		for (int i = 0; i < 3; i++) {
			GameObject card = Panel("StageCard" + (i + 1), stageCards);
			card.transform.localPosition = new Vector3(i * 200f, 0f, 0f);
			card.AddComponent<ScalePanelScript>();
		}

		// These last three objects are only hosts for their scripts and get no fields set.
		Make("RateThisApp", uiRoot).AddComponent<RateThisAppScript>();
		Button("FBLinkBtn", uiRoot).AddComponent<FBLinkScript>();
		Make("Options", uiRoot).AddComponent<ResetDataScript>();
	}

	/// <summary>
	/// Every child name starts with the notice's own name, such as NoticeOfLackOfGoldOk, so the two
	/// notices never share a name that FindAny would have to choose between. The OK button sends
	/// ChangeStateToIdle to the UI root, not to the notice.
	/// </summary>
	static GameObject PopUpNotice(string name, string text, GameObject uiRoot) {
		GameObject notice = Make(name, uiRoot, false);
		NoticePopUpControlerScript popUp = notice.AddComponent<NoticePopUpControlerScript>();
		popUp.main = Panel(name + "Main", notice);
		popUp.backBoard = Panel(name + "BackBoard", notice);
		Label(name + "Text", popUp.main, text);
		Button(name + "Ok", popUp.main, uiRoot, "ChangeStateToIdle");
		return notice;
	}

	static GameObject CoinShop(GameObject uiRoot) {
		GameObject shop = Make("CoinShop", uiRoot, false);
		// The shop opens with the connecting label showing and the item list hidden. The
		// controller gets the list to enable and the label to disable.
		GameObject waiting = Label("CoinShopConnecting", shop, "Connecting to the store...").gameObject;
		GameObject list = Make("CoinShopList", shop, false);
		UIGrid grid = list.AddComponent<UIGrid>();
		UILabel[] prices = new UILabel[4];
		// Item names run from CoinItem01 to CoinItem04 as index plus one, and prices[i] goes to
		// _uiLabelPriceItem0(i+1).
		for (int i = 0; i < 4; i++) {
			GameObject item = Make("CoinItem0" + (i + 1), list);
			prices[i] = Label("CoinPrice0" + (i + 1), item);
		}
		GameObject draggable = Panel("CoinShopDraggablePanel", shop);
		GameObject shade = Panel("CoinShopShade", shop);
		CoinshopControllerScript controller = shop.AddComponent<CoinshopControllerScript>();
		controller.objectToEnbaleOnInit = new GameObject[] { list };
		controller.objectToDisableOnInit = new GameObject[] { waiting };
		controller._uiLabelPriceItem01 = prices[0];
		controller._uiLabelPriceItem02 = prices[1];
		controller._uiLabelPriceItem03 = prices[2];
		controller._uiLabelPriceItem04 = prices[3];
		controller._message = Label("CoinShopMessage", shop);
		controller.draggablePanel = draggable;
		controller.shade = shade;
		controller.grid = grid;
		controller.DurationOfFadeOut = 0.2f;
		return shop;
	}

	static void EquipmentShop(GameObject uiRoot) {
		// The tabs send their functions to the shop object itself, where EquipmentCategoryScript
		// sits.
		GameObject shop = Panel("EquipmentShop", uiRoot, false);
		shop.AddComponent<UIDraggablePanel>();
		EquipmentCategoryScript category = shop.AddComponent<EquipmentCategoryScript>();
		category.categoryOfWeapon = Make("WeaponCategory", shop);
		category.categoryOfShield = Make("ShieldCategory", shop);
		category._btnOfWeapon = Button("WeaponTab", shop, shop, "OnShowWeaponCategory").GetComponent<UIImageButton>();
		category._btnOfShield = Button("ShieldTab", shop, shop, "OnShowShieldCategory").GetComponent<UIImageButton>();

		EquipmentManagerScript weapons = Make("WeaponManager", shop).AddComponent<EquipmentManagerScript>();
		weapons.kindOfEquipment = "Weapon";
		// The first slot of each kind is given at price 0. The others cost gold and carry a stage
		// condition, for example 3000 gold and stage 3 for the third weapon.
		weapons.equipments = new GameObject[] {
			EquipmentSlot("Weapon", 0, "Wooden Sword", 0, true, 1, category.categoryOfWeapon, weapons.gameObject, uiRoot),
			EquipmentSlot("Weapon", 1, "Iron Sword", 500, false, 1, category.categoryOfWeapon, weapons.gameObject, uiRoot),
			EquipmentSlot("Weapon", 2, "Flame Sword", 3000, false, 3, category.categoryOfWeapon, weapons.gameObject, uiRoot),
		};
		EquipmentManagerScript shields = Make("ShieldManager", shop).AddComponent<EquipmentManagerScript>();
		shields.kindOfEquipment = "Shield";
		shields.equipments = new GameObject[] {
			EquipmentSlot("Shield", 0, "Wooden Shield", 0, true, 1, category.categoryOfShield, shields.gameObject, uiRoot),
			EquipmentSlot("Shield", 1, "Iron Shield", 800, false, 2, category.categoryOfShield, shields.gameObject, uiRoot),
		};

		EquipmentUnlockNotifierScript notifier = Make("EquipmentUnlockNotifier", uiRoot).AddComponent<EquipmentUnlockNotifierScript>();
		notifier.unlockConditions = new int[] { 2, 3 };
		notifier.unlockNotification = Label("NewEquipment", notifier.gameObject, "New equipment unlocked!", false).gameObject;
	}

	/// <summary>
	/// Every child name starts with id = kind + number, such as Weapon2Btn or Weapon2Price, so send
	/// and FindAny can reach each part. functionValue is (number+1)*10, so Weapon0 shows +10% and
	/// Weapon2 shows +30%.
	/// </summary>
	static GameObject EquipmentSlot(string kind, int number, string name, int price, bool given, int stage, GameObject category, GameObject manager, GameObject uiRoot) {
		string id = kind + number;
		GameObject slot = Make(id, category);
		slot.AddComponent<AudioSource>();
		// The button sends OnBtnClick to its own slot and also gets a UIPlaySound.
		GameObject button = Button(id + "Btn", slot, slot, "OnBtnClick");
		button.AddComponent<UIPlaySound>();
		EquipmentSlotScript s = slot.AddComponent<EquipmentSlotScript>();
		s.epuipmentNum = number;
		s.kindOfEquipment = kind;
		s.name = name;
		s.price = price;
		s.functionText = "Power +";
		s.functionValue = (number + 1) * 10;
		s.functionUnit = "%";
		s.stageNumOfPurchaseCondition = stage;
		s.isGivenItem = given;
		s.uiMaster = uiRoot;
		s.equipmentManager = manager;
		s._labelOfName = Label(id + "Name", slot);
		s._spriteOfSlot = Make(id + "Frame", slot).AddComponent<UISprite>();
		// The locked overlay starts hidden and holds the label that shows the unlock condition.
		s.locked = Make(id + "Locked", slot, false);
		s._labelOfUnlockCondition = Label(id + "UnlockAt", s.locked);
		s.labelOfEquiped = Label(id + "Equipped", slot, "Equipped").gameObject;
		s._btnOfBuy = button.GetComponent<UIImageButton>();
		s._striteOfBtn = button.AddComponent<UISprite>();
		// The price and power labels sit under the purchase content. The "Equip" label is a
		// sibling of that content under the same button.
		s.contentOfPurchase = Make(id + "Purchase", button);
		s._priceOfthisEquipment = Label(id + "Price", s.contentOfPurchase);
		s._damageOfthisEquipment = Label(id + "Power", s.contentOfPurchase);
		s.contentOfEquip = Label(id + "Equip", button, "Equip").gameObject;
		s.soundClipBuy = Clip("buy");
		s.equipSound = Clip("equip");
		return slot;
	}

	static void UpgradeShop(GameObject uiRoot) {
		GameObject shop = Make("PanelOfItemShop", uiRoot, false);
		ItemShopControlScript control = shop.AddComponent<ItemShopControlScript>();
		control._panelOfItemFadeIn = Panel("UpgradeShade", shop);
		control._panelOfItemList = Panel("UpgradeList", shop);
		control.lvUpEff = Effect("LevelUpEffect", shop);
		control.lvUpSound = Clip("levelUp");
		string[] names = { "UpgradeWeapon", "UpgradeHP", "UpgradeStamina", "UpgradeBlock", "UpgradeSkill" };
		string[] texts = { "Attack", "HP", "Stamina", "Block speed", "Rock wave" };
		// The index also becomes the slot's KindOfItem by cast, so reordering names or texts
		// changes which kind each slot gets.
		for (int i = 0; i < names.Length; i++) {
			GameObject slot = Make(names[i], control._panelOfItemList);
			GameObject button = Button(names[i] + "Btn", slot, slot, "PurchaseOrUpgradeItem");
			ItemSlotScript s = slot.AddComponent<ItemSlotScript>();
			s._kindOfItem = (ItemSlotScript.KindOfItem)i;
			s.itemNumber = i;
			s.itemName = texts[i];
			s.explanationText = texts[i];
			s.basicValue = 10f;
			s.itemBonus = 1f;
			// Three costs, one for each of the maxLV levels.
			s.itemCost = new int[] { 300, 600, 900 };
			s.maxLV = 3;
			s.btnText = "Upgrade";
			s.btnTextWhenMax = "Max";
			s._spriteOfItemImage = Make(names[i] + "Image", slot).AddComponent<UISprite>();
			s._labelOfItemName = Label(names[i] + "Name", slot);
			s._labelOfItemLV = Label(names[i] + "Level", slot);
			s._labelOfItemExplanation = Label(names[i] + "Explanation", slot);
			s._labelOfItemCost = Label(names[i] + "Cost", slot);
			s._btnOfPurchase = button.GetComponent<UIImageButton>();
			s._labelOfBtnName = Label(names[i] + "BtnText", button);
		}
	}

	static void ItemShop(GameObject uiRoot) {
		GameObject shop = Make("ItemShopPanel", uiRoot, false);
		ItemShopManagerScript manager = shop.AddComponent<ItemShopManagerScript>();
		manager.itemName = Label("ItemName", shop).gameObject;
		manager.itemExplainasion = Label("ItemExplanation", shop).gameObject;
		manager.itemEffect = Label("ItemEffect", shop).gameObject;
		manager.itemCost = Label("ItemCost", shop).gameObject;
		// All three items share the shop's info labels and this one purchase-button label. The
		// sword starts out as the selected item.
		manager.purchaseBtn = Button("ItemPurchaseBtn", shop, shop, "PurchaseItem");
		GameObject btnLabel = Label("ItemPurchaseBtnText", manager.purchaseBtn).gameObject;
		manager.selectedItemObj = Item("ItemSword", ItemInfoScript.ItemKind.Weapon, 10, "Sword", "Raises your attack.", 10f, 0.1f, 3, "Upgrade", shop, btnLabel);
		Item("ItemArmor", ItemInfoScript.ItemKind.Armor, 11, "Armor", "Lowers the damage you take.", 20f, 0.1f, 3, "Upgrade", shop, btnLabel);
		Item("ItemPotion", ItemInfoScript.ItemKind.HPPotion, 12, "HP Potion", "Recovers HP in a pinch.", 100f, 0.25f, 5, "Buy", shop, btnLabel);
	}

	/// <summary>
	/// The item is itself a button with no target, and its two forwards are added right after it.
	/// The cost at level i+1 is (i+1)*200, so maxLevel 3 gives 200, 400 and 600, and the potion's 5
	/// reaches 1000.
	/// </summary>
	static GameObject Item(string id, ItemInfoScript.ItemKind kind, int number, string name, string explanation, float basic, float bonus, int maxLevel, string btnName, GameObject shop, GameObject btnLabel) {
		GameObject item = Button(id, shop, null, null);
		ItemInfoScript info = item.AddComponent<ItemInfoScript>();
		// A touch selects the item and fills the shop's info labels.
		Forward(item, item, "ProcessWithTouch");
		Forward(item, shop, "UpdateSelectedItemInfo");
		info._itemKind = kind;
		info.itemNumber = number;
		info.itemName = name;
		info.itemExplaination = explanation;
		info.basicValue = basic;
		info.itemBonus = bonus;
		info.maxinumLevel = maxLevel;
		info.itemCost = new int[maxLevel];
		for (int i = 0; i < maxLevel; i++) info.itemCost[i] = (i + 1) * 200;
		info.btnName = btnName;
		info.btnLabel = btnLabel;
		info.levelLabel = Label(id + "Level", item).gameObject;
		return item;
	}

	/// <summary>
	/// Mission text is read from Data/Missions.txt. The five slots, Mission0 to Mission4, start
	/// hidden inside a hidden panel.
	/// </summary>
	static void Missions(GameObject uiRoot) {
		GameObject anchor = Make("AnchorOfMission", uiRoot);
		MissionManagerScript manager = anchor.AddComponent<MissionManagerScript>();
		manager.LevelBalancerTXT = Text("Missions.txt");
		manager._uiSpriteOFNotification = Make("MissionBadge", anchor).AddComponent<UISprite>();
		manager._numOfClear = Label("MissionBadgeCount", anchor);
		GameObject panel = Panel("MissionPanel", anchor, false);
		GameObject list = Panel("MissionList", panel);
		list.AddComponent<UIDraggablePanel>();
		// The list is both draggable and reset by its own script. The panel's MissionPanelScript
		// receives the list, not the panel.
		list.AddComponent<DraggablePanelReseterScript>();
		panel.AddComponent<MissionPanelScript>().draggablePanel = list;
		manager.missionSlots = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			string id = "Mission" + i;
			GameObject slot = Make(id, list, false);
			// Each Get button sends OnGetReward to its own slot.
			GameObject button = Button(id + "Get", slot, slot, "OnGetReward");
			MissionSlotScript s = slot.AddComponent<MissionSlotScript>();
			s._uiLabelOfTitle = Label(id + "Title", slot);
			s._uiLabelOfExplanation = Label(id + "Explanation", slot);
			s.coinRewardContent = Make(id + "Coins", slot);
			s._labelOfCoinAmount = Label(id + "CoinAmount", s.coinRewardContent);
			s.bbqRewardContent = Make(id + "BBQs", slot);
			s._labelOfBBQAmount = Label(id + "BBQAmount", s.bbqRewardContent);
			s._labelOfCurStatus = Label(id + "Status", slot);
			s._btnOfGet = button.GetComponent<UIImageButton>();
			s._spriteOfBtnGet = button.AddComponent<UISprite>();
			s._lableOfBtnGet = Label(id + "GetText", button, "Get");
			manager.missionSlots[i] = slot;
		}
	}
}
