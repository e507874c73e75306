/*
 * Shows queued alerts once the meta alert-queue dirty flag is raised, then closes the alert panels
 * and lowers the flag. The flag is the state shared with the systems that raise it. It stays
 * raised while ShrekinhioAlertManager shows its alerts. It is lowered either at once, when showing
 * is not possible, or later by the CloseAll callback. Lowering it in both paths is what lets the
 * next raise count as a new addition and fire the trigger again.
 */
using Entitas;
using Opencoding.Commandline.Attributes;
using UnityEngine;

namespace Zalvevex
{
    public class ClearAlertPanelQueueSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _viewGroup;
        readonly Contexts _contexts;

        public ClearAlertPanelQueueSystem(Contexts contexts) : base(contexts.meta)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.AlertPanel);
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AlertQueueDirty.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagAlertQueueDirty;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // Outside the main menu, or with nothing queued, there is nothing to show, so only the
            // flag is reset.
            if (!IsValidState())
            {
                _contexts.meta.flagAlertQueueDirty = false;
                return;
            }

            ShrekinhioAlertManager.Instance.ShowAll(CloseAll);
        }

        bool IsValidState()
        {
            return _contexts.meta.hasGameState && _contexts.meta.gameState.current == GameState.MainMenu &&
                   !ShrekinhioAlertManager.Instance.IsEmpty;
        }

        void OpenPanels()
        {
            var entities = _viewGroup.GetEntities();
            foreach (var viewEntity in entities)
            {
                viewEntity.alertPanel.instance.Open();
            }
        }

        /// <summary>
        /// Passed to ShowAll as its completion callback; GetEntities returns an array snapshot, so
        /// the loop does not depend on the group staying unchanged.
        /// </summary>
        void CloseAll()
        {
            var entities = _viewGroup.GetEntities();
            foreach (var viewEntity in entities)
            {
                viewEntity.alertPanel.instance.Close();
            }

            _contexts.meta.flagAlertQueueDirty = false;
        }
    }
}
