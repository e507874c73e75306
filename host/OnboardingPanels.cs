// The onboarding's interface: the character selection screen with the button into the gameplay
// tutorial, the collect-exp hand pointer on the main menu and the powerup tutorial's pointer windows
// on the endless HUD. The tutorial round itself uses the HUD of host/RoundPanels.cs; art is blank.
using UnityEngine;
using UnityEngine.UI;
using Zalvevex;
using Zalvevex.Common.GUI;
using Zalvevex.GUI;
using Zalvevex.Onboarding.CollectExp;
using Zalvevex.Onboarding.PowerupTutorial;

public static partial class GameHost
{
    static partial void BuildOnboardingPanels(GameState state, PanelManager manager)
    {
        switch (state)
        {
            case GameState.CharacterSelection:
                BuildTalkingHeadButton();
                var panel = UI("CharacterSelectionPanel", manager.transform, typeof(CanvasGroup), typeof(Panel)).GetComponent<Panel>();
                TextButton("StartTutorialButton", panel.transform, "Play").gameObject.AddComponent<StartTutorialButton>();
                BuildCreateUser(panel.transform);
                if (manager.FirstOpen == null)
                {
                    Set(manager, "_firstOpen", panel);
                }
                break;
            case GameState.MainMenu:
                UI("CollectExpHandPointer", manager.transform, typeof(CanvasGroup), typeof(Image), typeof(CollectExpTutorialHandPointerView));
                break;
            case GameState.Endless:
                BuildPowerupPointers(manager.transform);
                break;
        }
    }

    // The talking head's bubble closes on a tap, as its prefab's collider does in the scene; the display
    // is made by TalkingHeadManager from the prefab of GameHost.cs, so the button joins the made one.
    static void BuildTalkingHeadButton()
    {
        var field = typeof(TalkingHeadManager).GetField("_window", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var display = (TalkingHeadDisplay)field.GetValue(Zalvevex.Common.Manager<TalkingHeadManager>.Instance);
        var collider = display.transform.Find("Collider").gameObject;
        if (collider.GetComponent<Button>() == null)
        {
            collider.AddComponent<Button>();
            collider.AddComponent<AlertButtonCall>().Wire(display, "Close");
            collider.name = "TalkingHeadButton";
        }
    }

    // One window a pointing step: at the life powerup button, at the popup's buy button, then at the button again to use it.
    static void BuildPowerupPointers(Transform parent)
    {
        foreach (var step in new[] { PowerupTutorialStep.PowerupClickPointer, PowerupTutorialStep.PowerupBuyPointer, PowerupTutorialStep.PowerupEquipPointer })
        {
            var window = UI("PowerupPointer" + step, parent, typeof(CanvasGroup), typeof(PowerupClickPointerWindow));
            window.GetComponent<CanvasGroup>().alpha = 0;
            var hand = UI("Hand", window.transform, typeof(CanvasGroup), typeof(Image), typeof(HandPointerView));
            Set(window.GetComponent<PowerupClickPointerWindow>(), "_handPointerView", hand.GetComponent<HandPointerView>());
            Set(window.GetComponent<PowerupClickPointerWindow>(), "step", step);
        }
    }
}
