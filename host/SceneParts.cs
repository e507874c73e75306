// The scene's platform and presentation objects: the kicker's animator states and look-at, the blur renderer on
// the main camera, the music's clip and the GPU warm-up prefabs, the settings panel (sync and reset), the back
// buttons of the closing panels, the window the talking head hides, the network indicators, the quality-dependent
// objects and the iPhone X canvas, safe areas and battery. Their data is in src/Resources/Scene; art is blank.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using Zenject;

public static partial class GameHost
{
    // The kicker's states with their scripts (Resources/Scene/KickerAnimator), the look targets they name, and the
    // blur renderer on the camera that renders (Camera.main), so moving it to the menu anchor moves that camera.
    static void BuildPresentation(GameObject kicker, GameObject camera)
    {
        var ik = kicker.GetComponent<LookAtIK>();
        Set(ik, "_weightsBlendSpeed", 5f);
        Set(ik, "_startLookSpeed", 5f);
        var targets = Obj("LookTargets", kicker.transform.parent, typeof(LookTargets)).GetComponent<LookTargets>();
        targets.sky = Obj("Sky", targets.transform).transform;
        targets.sky.localPosition = new Vector3(0, 10, 2);
        targets.ground = Obj("Ground", targets.transform).transform;
        targets.ground.localPosition = new Vector3(0, 0, 1);
        targets.side = Obj("Side", targets.transform).transform;
        targets.side.localPosition = new Vector3(2, 1.5f, 0);
        kicker.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Scene/KickerAnimator");
        // The walk back ends within the agent's stopping distance (KickerMotor.MoveRoutine).
        kicker.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 0.05f;

        camera.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        camera.AddComponent<RenderBlurTexture>();
        Set(camera.GetComponent<RenderBlurTexture>(), "_textureHeight", 270);
    }

    // The Gameplay sub-scene: the music playing its clip in a loop, the effects, and the preloader holding the
    // balls' prefabs (inactive until its Init shows them for a frame).
    static void BuildGameplay()
    {
        BuildSubScene("Gameplay", typeof(Music), typeof(SFX));
        var music = Object.FindObjectOfType<Music>().GetComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Audio/Music");
        music.loop = true;
        var preloader = new GameObject("Preloader");
        preloader.SetActive(false);
        preloader.transform.SetParent(music.transform.parent, false);
        preloader.AddComponent<Preloader>();
        foreach (var ball in Resources.LoadAll<BallAsset>("Balls"))
        {
            var prefab = Obj(ball.name, preloader.transform, typeof(MeshFilter), typeof(MeshRenderer));
            prefab.GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Balls/Meshes/Ball");
        }
    }

    // The interface layer's top bar (after the layer's injection, as its scripts read the iPhone X check in Awake):
    // a canvas that the iPhone X check rescales, and the battery indicator, placed by position for Android.
    static void BuildDeviceParts(Transform coreLayer)
    {
        var bar = UI("TopBarCanvas", coreLayer, typeof(Canvas), typeof(CanvasScaler));
        bar.SetActive(false);
        bar.AddComponent<iPhoneXCanvas>();
        var battery = UI("Battery", bar.transform, typeof(CanvasGroup), typeof(BatteryController), typeof(ChangePositionForAndroid));
        battery.GetComponent<BatteryController>().fill = UIImage("Fill", battery.transform);
        Object.FindObjectOfType<SceneContext>().Container.InjectGameObject(bar);
        bar.SetActive(true);
    }

    // A mode's safe area: the frame its panels keep to on a tall screen (injected before it wakes).
    static void BuildSafeArea(Transform canvas)
    {
        var area = UI("SafeArea", canvas);
        area.SetActive(false);
        area.AddComponent<SafeArea>();
        Object.FindObjectOfType<SceneContext>().Container.InjectGameObject(area);
        area.SetActive(true);
    }

    // A location's heavy decoration, shown from the HIGH quality tier.
    static void BuildLocationParts(Transform objects)
    {
        var effects = Obj("AmbientParticles", objects, typeof(ParticleSystem));
        effects.SetActive(false);
        effects.AddComponent<DisableBelowQuality>().minLevel = QualityManager.QualityLevel.HIGH;
        effects.SetActive(true);
    }

    static partial void BuildStatusParts(GameState state, PanelManager manager)
    {
        if (state == GameState.MainMenu)
        {
            var main = manager.transform.Find("MainPanel");
            BuildSettings(manager, main.Find("Pages/Content/PlayPage"));
            var tabs = main.Find("Tabs").gameObject;
            tabs.AddComponent<CanvasGroup>();
            tabs.AddComponent<Window>();
            tabs.AddComponent<HideOnTalkingHead>();
            // The popups that close with the back key: their close buttons.
            foreach (var name in new[] { "TrickPopupCloseButton", "BallShopCloseButton", "DailyRewardsHomeButton" })
            {
                manager.transform.parent.GetComponentsInChildren<Button>(true).First(b => b.name == name).gameObject.AddComponent<BackButton>();
            }
            var social = main.Find("Pages/Content/SocialPage");
            ConnectionIndicator(UI("ConnectionErrorIndicator", social, typeof(ConnectionErrorIndicator)));
            var team = UI("TeamView", social, typeof(InternetDependentView));
            team.GetComponent<InternetDependentView>().NeedsTeamService = true;
            Label("Label", team.transform, "Team");
        }
        else if (state == GameState.Customization)
        {
            manager.transform.GetComponentsInChildren<Button>(true).First(b => b.name == "BuffDetailsCloseButton").gameObject.AddComponent<BackButton>();
        }
        else if (state == GameState.Endless)
        {
            ConnectionIndicator(UI("NoInternetIndicator", manager.transform.Find("EndlessResultPanel"), typeof(NoInternetEndlessIndicator)));
        }
    }

    static void ConnectionIndicator(GameObject indicator)
    {
        var view = indicator.GetComponent<ConnectionErrorIndicator>();
        Set(view, "NoInternetLabel", Label("NoInternetLabel", indicator.transform, "No internet connection").transform);
        Set(view, "ServerErrorLabel", Label("ServerErrorLabel", indicator.transform, LocalizationManager.GetLocalizedText("SERVER_ERROR")).transform);
        Set(view, "CreatingMatchesLabel", Label("CreatingMatchesLabel", indicator.transform, LocalizationManager.GetLocalizedText("server_error.CREATING_MATCHES")).transform);
    }

    // The settings panel, opened from the Play page: "sync this device" (it refreshes each time the panel shows,
    // so after the Play Games sign-in), the reset of the saved data, and its back button.
    static void BuildSettings(PanelManager manager, Transform play)
    {
        var panel = UI("SettingsPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
        panel.gameObject.SetActive(false);
        MenuCall(TextButton("SettingsButton", play, "Settings"), panel, "Push");
        var sync = UI("SyncDeviceButton", panel.transform, typeof(Image), typeof(Button), typeof(LongPressHandler));
        var label = UI("Label", sync.transform, typeof(TextMeshProUGUI), typeof(LocalizeLabel));
        Set(sync.AddComponent<SyncDeviceButton>(), "_label", label.GetComponent<LocalizeLabel>());
        var reset = TextButton("ResetGameButton", panel.transform, "Reset game");
        MenuCall(reset, reset.gameObject.AddComponent<ResetGameButton>(), "OnClick");
        var close = TextButton("SettingsCloseButton", panel.transform, "X");
        MenuCall(close, panel, "Pop");
        close.gameObject.AddComponent<BackButton>();
    }

    // A gem pack's store price, shown once the store has it.
    class StorePriceLabel : MonoBehaviour
    {
        public string productId;

        void Update()
        {
            GetComponent<TextMeshProUGUI>().text = Manager<InAppManager>.Instance.GetPriceString(productId);
        }
    }
}
