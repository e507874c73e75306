using System;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// A running quest. Subclasses listen to the game from Init until RemoveHandlers and call
    /// Completed when the goal is met; progress kept in [SerializeField] fields is saved.
    /// </summary>
    [Serializable]
    public abstract class QuestImplementation
    {
        [SerializeField]
        protected QuestSpecification _specification;

        /// <summary>
        /// Localization key of the reason the quest award is given for.
        /// </summary>
        protected string questReasonCode = "QuestReason";

        public QuestSpecification Specification
        {
            get { return _specification; }
        }

        public virtual void Init(QuestSpecification specification)
        {
            _specification = specification;
        }

        public virtual void RemoveHandlers()
        {
        }

        public virtual int GoalProgress
        {
            get { return 1; }
        }

        public virtual int CurrentProgress
        {
            get { return 0; }
        }

        /// <summary>
        /// The localized description; subclasses fill its {0} with their goal.
        /// </summary>
        public override string ToString()
        {
            return _specification == null ? string.Empty : LocalizationManager.GetLocalizedText(_specification.descriptionCode);
        }

        /// <summary>
        /// The alert that shows the finished quest and gives its reward.
        /// </summary>
        public virtual Alert GetAlert()
        {
            return new QuestDone(ToString());
        }

        /// <summary>
        /// Hands the finished quest to the manager; later calls do nothing.
        /// </summary>
        protected void Completed()
        {
            var manager = Manager<QuestManager>.Instance;
            if (manager != null)
                manager.CompleteQuest(this);
        }
    }
}
