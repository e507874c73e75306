using System;
using System.Linq;
using Zenject;

namespace Zalvevex.Common
{
    /// <summary>
    /// Makes the quest a specification names, with its services injected.
    /// </summary>
    public class QuestImplementationFactory
    {
        readonly DiContainer _container;

        public QuestImplementationFactory(DiContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// A started quest, or null when no quest class has the specification's name.
        /// </summary>
        public QuestImplementation Create(QuestSpecification specification)
        {
            var type = FindType(specification.implementation);
            if (type == null)
            {
                UnityEngine.Debug.LogWarning("No quest class " + specification.implementation);
                return null;
            }
            var quest = (QuestImplementation)Activator.CreateInstance(type);
            Start(quest, specification);
            return quest;
        }

        /// <summary>
        /// Injects and starts a quest read back from the save.
        /// </summary>
        public void Start(QuestImplementation quest, QuestSpecification specification)
        {
            _container.Inject(quest);
            quest.Init(specification);
        }

        static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return typeof(QuestImplementation).Assembly.GetTypes().FirstOrDefault(t =>
                (t.Name == name || t.FullName == name) && !t.IsAbstract && typeof(QuestImplementation).IsAssignableFrom(t));
        }
    }
}
