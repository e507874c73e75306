/*
 * This reactive UI system runs each time a ShowOutdatedVersionPopup component is added. It checks
 * the unique meta version info and, if the current version is marked unsupported, creates a native
 * message with localized title, text and button. The completion handler quits the application,
 * opens this application's store page, and then unsubscribes. If no version info exists, it only
 * logs the fact.
 */
using Entitas;
using Opencoding.Console;
using Zalvevex.Common;
using System.Collections.Generic;
using Zalvevex;
using UnityEngine;

public class ShowOutdatedVersionPopupSystem : ReactiveSystem<UiEntity>  {
    
    private Contexts _contexts;

    public ShowOutdatedVersionPopupSystem(Contexts contexts): base(contexts.ui) {
        _contexts = contexts;
    }
    
    protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context) {
        return context.CreateCollector(UiMatcher.ShowOutdatedVersionPopup);
    }
    
    protected override bool Filter(UiEntity entity) {
        return true;
    }
    
    protected override void Execute(List<UiEntity> entities) {  
        // Version info must already be set, since nothing here requests it.
        if(_contexts.meta.hasVersionInfo) {
            if(!_contexts.meta.versionInfo.isCurrentVersionSupported) {
                ShowVersionOutdatedPopup(_contexts.meta.versionInfo.currentVersion, 
                                         _contexts.meta.versionInfo.lastSupportedVersion);
            }
        } else {
            CommonDebug.Log("version info doesn't exist.");
        }
    }

    private void ShowVersionOutdatedPopup(string currentVersion, string supportedVersion) {
        // The handler is attached before the message is created, so the completion of that message
        // reaches it.
        AndroidMessage.onMessagePopupComplete += OnUpdateClick;
        var nativeMessage
            = new NativeMessage(LocalizationManager.GetLocalizedText("OUTDATED_VERSION_POPUP_TITLE"),
                                LocalizationManager.GetLocalizedText("OUTDATED_VERSION_POPUP_MESSAGE"),
                                LocalizationManager.GetLocalizedText("OUTDATED_VERSION_POPUP_BUTTON"));
    }

    /// <summary>
    /// This runs for any MessageState; the result is not checked.
    /// </summary>
    private void OnUpdateClick(MessageState state) {
        Application.Quit();
        var marketUrl = string.Empty;
        // The store link is built from Application.identifier, so it points at this build's own
        // package.
        marketUrl = "market://details?id=" + Application.identifier;       
        Application.OpenURL (marketUrl);
        // The handler removes itself, so each subscription handles only one completion.
        AndroidMessage.onMessagePopupComplete -= OnUpdateClick;
    }
}
