// The round's interface: the gameplay HUD with the powerup buttons, the revive panels and the endless
// result screen, built under the PanelManager of their game mode (the scene's panels); art is blank.
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Endless.UI.ResultScreen.PlayerScore;
using Zalvevex.GUI;
using Zalvevex.GUI.Awards;

public static partial class GameHost
{
    // The popup that offers powerups to buy when a powerup button is clicked with none owned.
    static partial void BuildRoundScene(Transform game)
    {
        Obj("PurchaseBoosterPopupManager", game, typeof(PurchaseBoosterPopupManager));
    }

    static partial void BuildRoundPanels(GameState state, PanelManager manager)
    {
        if (state != GameState.Endless && state != GameState.GamePlayTutorial)
        {
            return;
        }
        var play = BuildGamePlayPanel(manager.transform, state == GameState.Endless);
        if (manager.FirstOpen == null)
        {
            Set(manager, "_firstOpen", play);
        }
        if (state == GameState.Endless)
        {
            BuildRevivePanels(manager.transform);
            BuildResultPanel(manager.transform);
        }
    }

    // The HUD; the tutorial's round has no focus meter, lives, multiplier or powerups. Left active,
    // so its parts wake with the scene and are ready before the panel first opens.
    static GamePlayPanel BuildGamePlayPanel(Transform parent, bool endless)
    {
        var panel = UI("GamePlayPanel", parent, typeof(CanvasGroup), typeof(GamePlayPanel));
        var hud = panel.transform;

        UI("ScoreLabel", hud, typeof(TextMeshProUGUI), typeof(ScoreLabel)).GetComponent<ScoreLabel>().frenzyColor = new Color(1f, 0.8f, 0.2f);

        var tap = UI("TapIndicator", hud, typeof(TapIndicator)).GetComponent<TapIndicator>();
        tap.leftTap = UIImage("LeftTap", tap.transform);
        tap.rightTap = UIImage("RightTap", tap.transform);
        tap.leftCircle = UIImage("LeftCircle", tap.transform);
        tap.rightCircle = UIImage("RightCircle", tap.transform);
        tap.handUp = Resources.Load<Sprite>("UI/HandUp");
        tap.handDown = Resources.Load<Sprite>("UI/HandDown");

        // The indicator comes before its controller, so it wakes before the controller hides it.
        var indicator = UI("TrickTimingsIndicator", hud, typeof(Image), typeof(CurrentTrickTimingsIndicator));
        var timings = UI("TrickTimings", hud, typeof(CurrentTrickTimingsIndicatorsController));
        Set(timings.GetComponent<CurrentTrickTimingsIndicatorsController>(), "_indicator", indicator);

        var perfect = UI("PerfectLabel", hud, typeof(PerfectLabel));
        UI("Label", perfect.transform, typeof(Text)).GetComponent<Text>().text = "Perfect!";

        var stall = UI("StallTimer", hud, typeof(Image), typeof(StallTimer)).GetComponent<StallTimer>();
        Set(stall, "_image", stall.GetComponent<Image>());
        Set(stall, "_activeSprite", Resources.Load<Sprite>("UI/StallTimer"));

        if (endless)
        {
            BuildFocus(hud);
            BuildPowerupIndicators(hud);
            BuildPowerups(hud);
        }
        return panel.GetComponent<GamePlayPanel>();
    }

    static void BuildFocus(Transform hud)
    {
        var focus = UI("FocusGUI", hud, typeof(CanvasGroup), typeof(FocusGUI)).GetComponent<FocusGUI>();
        focus.frenzyGroup = UI("Frenzy", focus.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        focus.frenzyLevelLabel = Label("FrenzyLevel", focus.frenzyGroup.transform, "x2");
        focus.frenzyTimers = new[] { UIImage("FrenzyTimer", focus.frenzyGroup.transform) };
        focus.focusFill = new[] { (RectTransform)UI("FocusFill", focus.transform, typeof(Image)).transform };
        focus.burstParticles = Obj("BurstParticles", focus.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // The badge's animation components: their tweens made paused and kept, played by FocusGUI by id.
        Action<string, Tweener> animation = (id, tween) =>
        {
            tween.id = id;
            focus.frenzyGroup.gameObject.AddComponent<DOTweenAnimation>().tween = tween.SetAutoKill(false).Pause();
        };
        animation("frenzy.in", focus.frenzyGroup.DOFade(1f, 0.3f));
        animation("frenzy.out", focus.frenzyGroup.DOFade(0f, 0.3f));
        animation("frenzy.up", focus.frenzyGroup.transform.DOPunchScale(Vector3.one * 0.2f, 0.3f));
        // The hit sound of each frenzy level up (a blank placeholder clip).
        Obj("FrenzySound", focus.transform, typeof(AudioSource), typeof(SoundPlayer), typeof(FrenzySound)).GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/FrenzyUp");
    }

    static void BuildPowerupIndicators(Transform hud)
    {
        var lives = UI("LifeIndicator", hud, typeof(HorizontalLayoutGroup), typeof(LifeIndicator)).GetComponent<LifeIndicator>();
        Set(lives, "_consumableId", "life");
        Set(lives, "_iconGo", UI("LifeIcon", lives.transform, typeof(Image)));
        Set(lives, "_clip", Resources.Load<AudioClip>("Sounds/LifeLost"));
        Set(lives, "_volume", 1f);

        var multiplier = UI("MultiplierIndicator", hud, typeof(MultiplierIndicator)).GetComponent<MultiplierIndicator>();
        multiplier.itemId = "multiplier";
        multiplier.starIcons = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            multiplier.starIcons.Add(UIImage("Star" + i, multiplier.transform).gameObject);
        }
        multiplier.text = Label("Label", multiplier.transform, "x{0}");
    }

    // The powerup list shown while the round is Idle: one button per powerup with its owned count;
    // "tap anywhere to start" fades in while the round waits.
    static void BuildPowerups(Transform hud)
    {
        Label("TapAnywhereToStart", hud, "Tap anywhere to start").gameObject.AddComponent<TapAnywhereToStart>();
        var list = UI("Powerups", hud, typeof(CanvasGroup), typeof(HorizontalLayoutGroup), typeof(ConsumableConsumeList));
        foreach (var id in new[] { "life", "multiplier", "focus" })
        {
            var name = "Powerup" + char.ToUpper(id[0]) + id.Substring(1) + "Button";
            var button = UI(name, list.transform, typeof(Image), typeof(Button), typeof(ConsumableConsumeButton)).GetComponent<ConsumableConsumeButton>();
            button.consumableId = id;
            button.clip = Resources.Load<AudioClip>("Sounds/Powerup");
            button.inactiveMaterial = Resources.Load<Material>("UI/Inactive");
            Label("Count", button.transform, "0").gameObject.AddComponent<ConsumableCountLabel>().consumableId = id;
        }
    }

    // The revive offer (gems, ad or no), the countdown and the "tap to continue" panel; closed until the game opens them.
    static void BuildRevivePanels(Transform parent)
    {
        var revive = UI("RevivePanel", parent, typeof(CanvasGroup), typeof(RevivePanel)).GetComponent<RevivePanel>();
        revive.gameObject.SetActive(false);
        revive.canvasGroup = revive.GetComponent<CanvasGroup>();
        revive.timerImage = UIImage("Timer", revive.transform);
        revive.gemsButton = TextButton("ReviveGemsButton", revive.transform, "Revive");
        var price = Label("Price", revive.gemsButton.transform, "").gameObject.AddComponent<PriceLabel>();
        Set(price, "_label", price.GetComponent<TextMeshProUGUI>());
        revive.gemPriceLabel = price;
        revive.adButton = TextButton("ReviveAdButton", revive.transform, "Watch ad");
        revive.adInfo = Label("AdInfo", revive.transform, "").gameObject;
        revive.rejectButton = TextButton("ReviveNoButton", revive.transform, "No thanks");

        var countdown = UI("ReviveCountdownPanel", parent, typeof(ReviveCountdownPanel)).GetComponent<ReviveCountdownPanel>();
        countdown.gameObject.SetActive(false);
        countdown.countdownLabel = Label("Countdown", countdown.transform, "3");

        var wait = UI("ReviveWaitForUserInputPanel", parent, typeof(ReviveWaitForUserInputPanel));
        wait.SetActive(false);
        Label("TapToContinue", wait.transform, "Tap to continue");
    }

    // The result of an endless run: score, coins, experience, best score, double coins, replay and menu.
    static void BuildResultPanel(Transform parent)
    {
        var result = UI("EndlessResultPanel", parent, typeof(EndlessResultPanel));
        result.SetActive(false);
        var frame = UI("PlayerScoreFrame", result.transform, typeof(PlayerScoreFrame)).GetComponent<PlayerScoreFrame>();
        frame._scoreLabel = Label("Score", frame.transform, "0");
        frame._coinsLabel = Label("Coins", frame.transform, "+0");
        frame._expLabel = Label("Experience", frame.transform, "+0");
        frame._doubleCoinsIcon = UIImage("DoubleCoinsIcon", frame.transform).transform;
        Label("BestScoreLabel", result.transform, "New best score!").gameObject.AddComponent<BestScoreLabel>();
        var doubleCoins = TextButton("DoubleCoinsButton", result.transform, "Double coins");
        doubleCoins.gameObject.AddComponent<DoubleCoinsButton>();
        doubleCoins.gameObject.SetActive(false);
        TextButton("ReplayButton", result.transform, "Replay").gameObject.AddComponent<StartRoundButton>();
        TextButton("MenuButton", result.transform, "Menu").gameObject.AddComponent<PlayButton>().state = GameState.MainMenu;
    }
}
