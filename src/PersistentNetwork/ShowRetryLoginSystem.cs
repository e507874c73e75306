/*
 * Shows a native retry popup when a ui entity gets the ShowRetryLoginPopup flag and destroys that
 * entity right away. The popup text comes from three localized keys. Pressing OK asks
 * GameRestartService to flag a restart. Any result removes the completion handler.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex.PersistentNetwork
{
    public class ShowRetryLoginSystem : ReactiveSystem<UiEntity>
    {
        [Inject]
        private GameRestartService _restart;

        private readonly Contexts _contexts;

        public ShowRetryLoginSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(
                UiMatcher.ShowRetryLoginPopup
            );
        }

        protected override bool Filter(UiEntity entity)
        {
            return entity.isShowRetryLoginPopup;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            // SingleEntity requires exactly one flagged entity per batch. Destroying it lets a
            // later flag create a fresh trigger.
            UiEntity entity = entities.SingleEntity();
            ShowNativeRetryLogin();
            entity.Destroy();
        }

        private void ShowNativeRetryLogin()
        {
            // The handler is attached before the message is built, so its completion cannot be
            // missed.
            AndroidMessage.onMessagePopupComplete += OnPopupClick;

            // The message is only constructed here; the instance is not kept or used again.
            var message =
                new NativeMessage(
                    LocalizationManager.GetLocalizedText("Retry_Header"),
                    LocalizationManager.GetLocalizedText("Retry_Content"),
                    LocalizationManager.GetLocalizedText("RetryLogin_Button")
                );
        }

        private void OnPopupClick(MessageState state)
        {
            if (state == MessageState.MESSAGE_SHOW_OK) RestartGame();

            // The handler is removed for every result, so each shown popup handles one completion.
            AndroidMessage.onMessagePopupComplete -= OnPopupClick;
        }

        private void RestartGame()
        {
            _restart.FlagGameRestart();
        }
    }
}
