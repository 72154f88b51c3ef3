// The host's build of the scene "PlayerSelection" (in place of the engine's scene file): the scrolling
// list of characters (one slot copied per character of PlayerList, which scene 0 keeps), the
// unlock/select alert, the character models, the sounds and the back buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerSelectionScene
{
	public static void Build()
	{
		// Most of the UI below is parented to this canvas. The models and the sound object further
		// down are created without a parent argument.
		Transform canvas = Kit.UI("Canvas", null, typeof(Canvas)).transform;

		PlayerSelectionManager manager = Kit.Obj<PlayerSelectionManager>("PlayerSelectionManager", canvas);
		// The manager's slots go into a Content object that carries a GridLayoutGroup, so the grid
		// lays out each copied slot.
		manager.content = Kit.UI("Content", canvas, typeof(GridLayoutGroup)).transform;
		// The manager gets the transform of the prefab that SlotTemplate returns, not a slot
		// placed under the canvas.
		manager.item = SlotTemplate().transform;
		// The list starts empty, so the manager begins with no entries.
		manager.allPlayersList = new List<GameObject>();

		PlayerUnlockHandler handler = Kit.Obj<PlayerUnlockHandler>("PlayerUnlockHandler", canvas);
		handler.totalEarningsText = Kit.Text("TotalMoney", canvas);
		// The money adjustor sits on the same GameObject as the handler's total text and points at
		// that same Text, so both components write to one label.
		CoinMoneyAdjustor money = handler.totalEarningsText.gameObject.AddComponent<CoinMoneyAdjustor>();
		money.totalMoneyText = handler.totalEarningsText;
		money.coinImg = Kit.Image("Coin", canvas);
		// The handler has to exist before these buttons are made, because each button is given a
		// method of this handler instance as its delegate.
		handler.unlockAllButton = Kit.Button("UnlockAllButton", canvas, handler.UnlockAllBikes).transform;
		// The RestorePurchases component is created inline and kept in no field here, so this
		// button's listener is the only reference to it.
		Kit.Button("RestoreButton", canvas, Kit.Obj<RestorePurchases>("RestorePurchases", canvas).RestorePurchase);
		Kit.Button("BackButton", canvas, manager.MainMenu);
		Kit.Button("HomeButton", canvas, manager.GoToMainMenu);
		handler.playerUnlockPaticle = Kit.Obj("UnlockParticle", canvas, typeof(ParticleSystem));

		// The alert: its first child is the panel that scales in, the character image beside it.
		handler.unlockAlert = Kit.UI("UnlockAlert", canvas).GetComponent<RectTransform>();
		// The panel has to be created before SelectedPlayerImage so that it is the alert's first
		// child. Swapping these two lines would make the image the first child.
		Transform panel = Kit.UI("Panel", handler.unlockAlert).transform;
		handler.selectedPlayerImage = Kit.RawImage("SelectedPlayerImage", handler.unlockAlert);
		Kit.Button("CloseAlert", panel, handler.DeActiveAlert);
		handler.text_heading = Kit.Text("Heading", panel);
		handler.text_discription = Kit.Text("Description", panel);
		handler.text_discription_mission = Kit.Text("Mission", panel);
		handler.text_stats = Kit.Text("Stats", panel);
		// The bar is nested inside PercentageBg, which is created inline under the panel and kept
		// in no field.
		handler.percentageBar = Kit.UI("Bar", Kit.UI("PercentageBg", panel).transform).GetComponent<RectTransform>();
		handler.player_price_GreyBG = Kit.Button("GreyPrice", panel, handler.OpenLessCoinsAlertDialog).GetComponent<Image>();
		handler.player_price = Kit.Text("Price", handler.player_price_GreyBG.transform);
		handler.player_price_PurpleBG = Kit.Button("PurplePrice", panel, handler.buyPlayer).GetComponent<Image>();
		handler.player_price2 = Kit.Text("Price2", handler.player_price_PurpleBG.transform);
		handler.unlock_now = Kit.RawImage("UnlockNow", panel);
		// UnlockNow is a RawImage, so a Button is added to it so that it takes clicks and calls
		// UnlockNowPressed.
		handler.unlock_now.gameObject.AddComponent<Button>().onClick.AddListener(handler.UnlockNowPressed);
		handler.slashImg = Kit.Image("Slash", panel);
		handler.LockedImg = Kit.Image("Locked", panel);
		// This field holds the button's GameObject, not a Text. Its visible words come from the
		// child Text made on the next line.
		handler.lessCoinsText = Kit.Button("LessCoins", panel, handler.DeActiveLessCoinsText).gameObject;
		Kit.Text("LessCoinsText", handler.lessCoinsText.transform, "Not enough coins");
		handler.selectPlayerButton = Kit.RawImage("SelectPlayerButton", panel).gameObject;
		// The select image gets a Button wired to UpdateSelectPlayerButton. The "selected" image
		// on the next line gets none, so it takes no clicks.
		handler.selectPlayerButton.AddComponent<Button>().onClick.AddListener(handler.UpdateSelectPlayerButton);
		handler.selectedPlayerButton = Kit.RawImage("SelectedPlayerButton", panel).gameObject;

		PlayerModelSelection models = Kit.Obj<PlayerModelSelection>("PlayerModels");
		// There is one model per character and the names count from 1. With 3 characters, indices
		// 0 to 2 hold Model_1 to Model_3.
		models.playerModels = new GameObject[Characters.Count];
		for (int i = 0; i < Characters.Count; i++)
			models.playerModels[i] = Kit.Obj("Model_" + (i + 1), models.transform);

		PlayerSelectionSound sound = Kit.Obj<PlayerSelectionSound>("PlayerSelectionSound");
		// The AudioSource is added to the sound object itself, and both clips below play through
		// it.
		sound.buttonAudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.unlockButtonSound = Kit.Clip("UnlockSound");
		sound.selectButtonSound = Kit.Clip("SelectSound");
	}

	/// <summary>The slot that the manager copies for each character (a prefab).</summary>
	static GameObject SlotTemplate()
	{
		// The slot is made with no parent because it only serves as the template that the manager
		// copies.
		GameObject slot = Kit.UI("PlayerSlot", null);
		PlayerSelection ps = slot.AddComponent<PlayerSelection>();
		ps.playerBgImage = Kit.RawImage("PlayerBg", slot.transform);
		ps.playerBgImage.gameObject.AddComponent<Outline>();
		ps.playerImage = Kit.RawImage("PlayerImage", slot.transform);
		// A Button is added to the character image, but no listener is wired here.
		ps.playerImage.gameObject.AddComponent<Button>();
		ps.unlockButton = Kit.Button("UnlockButton", slot.transform);
		// Select is a Toggle, not a Button like the unlock control.
		ps.selectButton = Kit.UI("SelectButton", slot.transform).AddComponent<Toggle>();
		// The array order fixes each texture's index: 0 is BgLocked, 1 BgNew, 2 BgSelected and 3
		// BgPlayed.
		ps.levelBgTextures = new Texture[] { Kit.Tex("BgLocked"), Kit.Tex("BgNew"), Kit.Tex("BgSelected"), Kit.Tex("BgPlayed") };
		// The prefab made from the slot is returned, not the slot itself.
		return Kit.Prefab(slot);
	}
}
