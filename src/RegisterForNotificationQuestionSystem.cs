/*
 * Shows the notifications permission dialog when the UI NotificationQuestion flag is raised and
 * records the player's answer; NotificationUiSystem is the feature that wraps it. Either button
 * stores the answer in the meta NotificationState, which NotificationStateSystem saves. It also
 * marks the question as asked, so AskForNotifications will not raise the flag again. Only Ok also
 * sets the register flag.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class NotificationUiSystem : InjectableFeature
    {
        public NotificationUiSystem(Contexts contexts, GameConfig config)
        {
            Add(new RegisterForNotificationQuestionSystem(contexts));
        }
    }
    
    public class RegisterForNotificationQuestionSystem : ReactiveSystem<UiEntity>
    {
        private readonly Contexts _contexts;
        [Inject]
        private NotificationService _service;

        public RegisterForNotificationQuestionSystem(Contexts contexts) : base(contexts.ui)
        {
            _contexts = contexts;
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(UiMatcher.NotificationQuestion);
        }

        protected override bool Filter(UiEntity entity)
        {
            // Confirms the flag is still set when the collected batch runs.
            return entity.flagNotificationQuestion;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            // The flag is left set; because the collector fires on addition, setting it true again
            // while it is already set will not reopen the dialog.
            var modalParams = new ModalWindowParams();
            modalParams.Header = Common.LocalizationManager.GetLocalizedText("Notifications");
            modalParams.Content = Common.LocalizationManager.GetLocalizedText("notification_question");
            modalParams.Position = TextAnchor.MiddleCenter;
            modalParams.CloseEnable = true;
            var window = ModalManager.PushWindow();
            window.Show(modalParams, new ButtonSetUp(Common.LocalizationManager.GetLocalizedText("Ok"), () =>
            {
                HandleAnswer(true);
            }, null, true, true, 15f), new ButtonSetUp(Common.LocalizationManager.GetLocalizedText("NO"), () =>
            {
                HandleAnswer(false);
            }, null, true, true, 15f));
        }

        /// <summary>
        /// A No answer turns off notifications that InitNotificationSystem enabled by default.
        /// </summary>
        private void HandleAnswer(bool agreed)
        {
            if (agreed)
            {
                _service.RegisterForNotifications();
            }

            _contexts.meta.ReplaceNotificationState(agreed);
            _service.IsAsked = true;
        }
    }
}
