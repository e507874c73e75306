// The alerts: the splash prefabs ShrekinhioAlertManager shows (awards, item, packs, quest, new trick, level-up,
// match), the alert camera of MainScene, and CoreLayer's alerts layer (AlertsPanel, the interface sound player).
// Art is blank; each splash plays its own steps (TweenAnimationsList) and is closed by a button or its timing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using TMPro;

public static partial class GameHost
{
    /// <summary>
    /// Creates the alert camera, then builds every splash inside the Engine.Prefab callback and
    /// assigns it straight to the manager's matching field; the callback's return value is not used
    /// here.
    /// </summary>
    static partial void BuildAlertPrefabs(ShrekinhioAlertManager alerts)
    {
        // With a null parent the camera sits at the scene root rather than under the manager.
        Obj("AlertsCamera", null, typeof(Camera), typeof(AlertsCamera));
        // The splashes are prefab assets (no scene): the manager copies them through ObjectPoolManager.
        Engine.Prefab(() =>
        {
            alerts.oneAwardAnimationPrefab = OneAwardPrefab();
            alerts.itemAwardAnimationPrefab = ItemAwardPrefab();
            alerts.awardsPackAnimationPrefab = AwardsPackPrefab();
            // Item packs and finished quests share one layout, a SplashAnimationString with only a
            // description label. The button name alone differs, and it is the name GameHost.Click
            // matches when tapping.
            alerts.itemPackAnimationPrefab = StringSplashPrefab("ItemPackAnimation", "AlertOpenPackButton");
            alerts.questDoneAnimation = StringSplashPrefab("QuestDoneAnimation", "AlertContinueButton");
            alerts.newTrickAnimation = NewTrickPrefab();
            alerts.levelUpAnimation = LevelUpPrefab();
            alerts.matchAlertAnimation = MatchAlertPrefab();
            return null;
        });
    }

    // The overlay pushed while alerts show, on its own panel manager, and the player of interface sounds.
    static partial void BuildAlertsLayer(Transform coreLayer)
    {
        var layer = UI("AlertsLayer", coreLayer, typeof(PanelManager));
        var panel = UI("AlertsPanel", layer.transform, typeof(RawImage), typeof(CanvasGroup), typeof(AlertsPanel));
        panel.GetComponent<AlertsPanel>().panelManager = layer.GetComponent<PanelManager>();
        // UISound sits beside the layer under CoreLayer. Every Button built through UI also gets a
        // UISoundButton that plays its click clip through it.
        Obj("UISound", coreLayer, typeof(AudioSource), typeof(SoundPlayer), typeof(UISound));
    }

    /// <summary>
    /// Holds header and description labels, a Graphics container with a default image, one image
    /// per award id, and a double button. The steps are to move in, then wait for the continue
    /// button.
    /// </summary>
    static OneAwardAnimation OneAwardPrefab()
    {
        var root = AlertSplash("OneAwardAnimation", typeof(OneAwardAnimation));
        var animation = root.GetComponent<OneAwardAnimation>();
        var content = root.transform.Find("Content");
        Set(animation, "_headerLabel", Label("Header", content, null));
        Set(animation, "_descriptionLabel", Label("Description", content, null));
        var graphics = UI("Graphics", content).transform;
        Set(animation, "_defaultGraphics", UI("Default", graphics, typeof(Image)));
        var entries = new List<OneAwardAnimation.Entry>();
        // Each id gets an Image child of the same name under Graphics and is paired with it in an
        // Entry stored in _config.
        foreach (var id in new[] { "CoinsAward", "GemsAward", "ConsumableAward.life", "ConsumableAward.multiplier", "ConsumableAward.focus" })
        {
            entries.Add(new OneAwardAnimation.Entry { awardId = id, graphics = UI(id, graphics, typeof(Image)) });
        }
        Set(animation, "_config", entries);
        // The double button carries both MultipleAwardButton, which owns its label, and
        // AlertButtonCall. AlertButtonCall calls the animation's public parameterless Multiply on
        // a tap, so renaming that method breaks the tap at run time.
        var doubleButton = UI("AlertDoubleButton", content, typeof(Image), typeof(Button), typeof(MultipleAwardButton), typeof(AlertButtonCall));
        Set(doubleButton.GetComponent<MultipleAwardButton>(), "_label", Label("Label", doubleButton.transform, null));
        doubleButton.GetComponent<AlertButtonCall>().Wire(animation, "Multiply");
        Set(animation, "_multipleButton", doubleButton.GetComponent<Button>());
        // The continue button goes to WaitForClick, not to AlertSteps, so the list's own clickable
        // stays unset for this splash.
        AlertSteps(root, AlertAppear(root), AlertWaitForClick(root, AlertButton("AlertContinueButton", content)));
        return animation;
    }

    static ItemAwardAnimation ItemAwardPrefab()
    {
        var root = AlertSplash("ItemAwardAnimation", typeof(ItemAwardAnimation));
        var animation = root.GetComponent<ItemAwardAnimation>();
        var content = root.transform.Find("Content");
        Set(animation, "_headerLabel", Label("Header", content, null));
        Set(animation, "_descriptionLabel", Label("Description", content, null));
        // The item is a 3D mesh driven by ItemAwardTween, not a UI Image as in the one-award
        // splash.
        Set(animation, "_graphics", Obj("Graphics", content, typeof(MeshFilter), typeof(MeshRenderer), typeof(ItemAwardTween)).transform);
        AlertSteps(root, AlertAppear(root), AlertWaitForClick(root, AlertButton("AlertContinueButton", content)));
        return animation;
    }

    // The pack waits for its button, locked for a moment after it shows, whose tap finishes the splash.
    static AwardsPackAnimation AwardsPackPrefab()
    {
        var root = AlertSplash("AwardsPackAnimation", typeof(AwardsPackAnimation));
        var animation = root.GetComponent<AwardsPackAnimation>();
        var content = root.transform.Find("Content");
        animation.descriptionLabel = Label("Description", content, null);
        var button = UI("AlertOpenPackButton", content, typeof(Image), typeof(Button), typeof(AlertButtonCall));
        button.GetComponent<AlertButtonCall>().Wire(animation, "Finish");
        Set(animation, "_button", button.GetComponent<Button>());
        Set(animation, "_buttonLockTime", 0.5f);
        Set(animation, "_destroyDelay", 0.2f);
        AlertSteps(root, AlertAppear(root), AlertStep<WaitForAnimationEvent>(root, "WaitForOpen"));
        return animation;
    }

    static SplashAnimationString StringSplashPrefab(string name, string buttonName)
    {
        var root = AlertSplash(name, typeof(SplashAnimationString));
        var animation = root.GetComponent<SplashAnimationString>();
        var content = root.transform.Find("Content");
        animation.descriptionLabel = Label("Description", content, null);
        AlertSteps(root, AlertAppear(root), AlertWaitForClick(root, AlertButton(buttonName, content)));
        return animation;
    }

    // The card closes by itself after a moment (several may unlock at once), or at once on a tap.
    static NewTrickAnimation NewTrickPrefab()
    {
        // CanvasGroup is added to the root and stored in canvasGroup. GameHost.Shown treats any
        // enabled group at alpha 0 as hidden, so the card's button cannot be clicked while it is
        // at 0.
        var root = AlertSplash("NewTrickAnimation", typeof(NewTrickAnimation), typeof(CanvasGroup));
        var animation = root.GetComponent<NewTrickAnimation>();
        var content = root.transform.Find("Content");
        animation.canvasGroup = root.GetComponent<CanvasGroup>();
        animation.card = Obj("Card", content);
        // Card holds three mesh renderers: the face, plus a basic and a silver card body.
        animation.cardFace = Obj("Face", animation.card.transform, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        animation.basicCard = Obj("Basic", animation.card.transform, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        animation.silverCard = Obj("Silver", animation.card.transform, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        animation.label = Label("Name", content, null);
        animation.points = Label("Points", content, null);
        // Passing the button itself makes it the list's clickable, which skips the playing step on
        // a tap. The only step is a 0.3 s delay, with no Appear move.
        AlertSteps(root, AlertButton("AlertContinueButton", content), AlertDelay(root, 0.3f));
        return animation;
    }

    // The level rises half a second in; the popup closes by itself, or at once on a tap.
    static LevelUpAnimation LevelUpPrefab()
    {
        var root = AlertSplash("LevelUpAnimation", typeof(LevelUpAnimation));
        var animation = root.GetComponent<LevelUpAnimation>();
        var content = root.transform.Find("Content");
        Set(animation, "_levelLabel", Label("Level", content, null));
        Set(animation, "_changeLevelDelay", 0.5f);
        Set(animation, "_sound", Resources.Load<AudioClip>("Sounds/LevelUp"));
        Set(animation, "_soundVolume", 1f);
        AlertSteps(root, AlertButton("AlertContinueButton", content), AlertDelay(root, 1f));
        return animation;
    }

    static MatchAlertAnimation MatchAlertPrefab()
    {
        var root = AlertSplash("MatchAlertAnimation", typeof(MatchAlertAnimation));
        var animation = root.GetComponent<MatchAlertAnimation>();
        var content = root.transform.Find("Content");
        Set(animation, "_myTeamPanel", AlertTeamSummary("MyTeam", content));
        Set(animation, "_otherTeamPanel", AlertTeamSummary("OtherTeam", content));
        Set(animation, "_resultLabel", Label("Result", content, null));
        Set(animation, "_continueLabel", Label("Continue", content, null));
        Set(animation, "_streakText", Label("Streak", content, null));
        // MatchSounds lives under Content with a win clip, a loss clip and a 0.3 s delay.
        var sounds = Obj("Sounds", content, typeof(MatchSounds)).GetComponent<MatchSounds>();
        Set(sounds, "_winClip", Resources.Load<AudioClip>("Sounds/MatchWon"));
        Set(sounds, "_lostClip", Resources.Load<AudioClip>("Sounds/MatchLost"));
        Set(sounds, "_delay", 0.3f);
        Set(animation, "_sounds", sounds);
        AlertSteps(root, AlertAppear(root), AlertWaitForClick(root, AlertButton("AlertContinueButton", content)));
        return animation;
    }

    /// <summary>
    /// Each star is an Image with a "Won" Image child, and all five are listed in _starsToGet.
    /// _maxStarsCount and the loop bound are both 5 and should be changed together.
    /// </summary>
    static TeamSummaryPanel AlertTeamSummary(string name, Transform parent)
    {
        var panel = UI(name, parent, typeof(TeamSummaryPanel)).GetComponent<TeamSummaryPanel>();
        Set(panel, "_maxStarsCount", 5);
        Set(panel, "_teamName", Label("TeamName", panel.transform, null));
        Set(panel, "_rank", Label("Rank", panel.transform, null));
        Set(panel, "_score", Label("Score", panel.transform, null));
        Set(panel, "_starsDelay", 0.4f);
        var stars = new List<Transform>();
        for (int i = 0; i < 5; i++)
        {
            var star = UI("Star" + i, panel.transform, typeof(Image));
            UI("Won", star.transform, typeof(Image));
            stars.Add(star.transform);
        }
        Set(panel, "_starsToGet", stars);
        Set(panel, "_starsParticle", Obj("StarsParticle", panel.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        return panel;
    }

    // A splash root: its canvas, its script, a "Content" to show and the anchors the content appears between.
    static GameObject AlertSplash(string name, params Type[] scripts)
    {
        // UI puts RectTransform first, then Canvas and GraphicRaycaster, then the scripts, with
        // TweenAnimationsList added last. GameHost.Windows finds splashes by that
        // TweenAnimationsList, so every root built here counts as a window.
        var types = new List<Type> { typeof(Canvas), typeof(GraphicRaycaster) };
        types.AddRange(scripts);
        types.Add(typeof(TweenAnimationsList));
        var root = UI(name, null, types.ToArray());
        UI("Content", root.transform);
        // AppearTo stays at the origin and AppearFrom sits 200 units below it. The Appear step
        // therefore moves Content up by 200 over 0.3 s.
        UI("AppearFrom", root.transform).transform.localPosition = new Vector3(0, -200, 0);
        UI("AppearTo", root.transform);
        return root;
    }

    // The root's step list, played in order; with a Clickable given, a tap on it skips the step playing.
    static void AlertSteps(GameObject root, params Component[] steps)
    {
        // Each call replaces the animations list, and the order of steps is the play order. If
        // several Clickables are passed, the last one wins. A component that is neither a
        // Clickable nor a TweenAnimation fails the cast with an InvalidCastException.
        var list = root.GetComponent<TweenAnimationsList>();
        list.animations = new List<TweenAnimation>();
        foreach (var step in steps)
        {
            if (step is Clickable clickable)
            {
                list.clickable = clickable;
            }
            else
            {
                list.animations.Add((TweenAnimation)step);
            }
        }
        list.sound = Resources.Load<AudioClip>("Sounds/AlertShow");
    }

    /// <summary>
    /// Every step is a child object of the splash root, named after the step and holding only the T
    /// component.
    /// </summary>
    static T AlertStep<T>(GameObject root, string name) where T : TweenAnimation
    {
        return Obj(name, root.transform, typeof(T)).GetComponent<T>();
    }

    static MoveElement AlertAppear(GameObject root)
    {
        var move = AlertStep<MoveElement>(root, "Appear");
        // Transform.Find returns null for a missing child, so AlertAppear only works on a root
        // made by AlertSplash, which creates Content, AppearFrom and AppearTo.
        move.element = root.transform.Find("Content").gameObject;
        move.start = root.transform.Find("AppearFrom");
        move.end = root.transform.Find("AppearTo");
        move.duration = 0.3f;
        return move;
    }

    static WaitForClick AlertWaitForClick(GameObject root, Clickable clickable)
    {
        var wait = AlertStep<WaitForClick>(root, "WaitForClick");
        wait.clickable = clickable;
        // A tap while the splash still moves in counts, as the alert's own click does.
        wait.canClickEarly = true;
        return wait;
    }

    static WaitForDelay AlertDelay(GameObject root, float seconds)
    {
        var wait = AlertStep<WaitForDelay>(root, "WaitForDelay");
        // Set walks up the base types until it finds "delay". If no type in the chain declares it,
        // the loop reaches a null type and throws.
        Set(wait, "delay", seconds);
        return wait;
    }

    static Clickable AlertButton(string name, Transform parent)
    {
        // Because the components include Button, UI also adds a UISoundButton with the click clip.
        var button = UI(name, parent, typeof(Image), typeof(Button), typeof(Clickable));
        return button.GetComponent<Clickable>();
    }

    // What the inspector wires on a prefab button and copies keep: a tap on the button calls the target's public
    // method. A button that is not interactable ignores the tap.
    class AlertButtonCall : MonoBehaviour
    {
        [SerializeField]
        Component _target;
        [SerializeField]
        string _method;

        /// <summary>
        /// Stores only a reference and a method name, which are resolved when the button is tapped
        /// rather than here.
        /// </summary>
        public void Wire(Component target, string method)
        {
            _target = target;
            _method = method;
        }

        /// <summary>
        /// Awake needs a Button on the same object, since AddListener is called on whatever
        /// GetComponent returns. Unity remaps references inside a copied prefab, so on each copy
        /// the call reaches that copy's own animation.
        /// </summary>
        void Awake()
        {
            var button = GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                if (!button.interactable)
                {
                    return;
                }
                // GetMethod with only a name finds public methods. Invoke passes no arguments, so
                // the target method must take none. An exception thrown inside the method arrives
                // wrapped in a TargetInvocationException.
                _target.GetType().GetMethod(_method).Invoke(_target, null);
            });
        }
    }
}
