/*
 * Base for reactive systems that mirror one component into persistent storage under a fixed key.
 * Whenever that component is added or removed, its current value is saved or the key is deleted,
 * and then a save request is raised.
 */
using Entitas;
using System.Collections.Generic;
using Zalvevex.Common;

namespace Zalvevex
{
	public abstract class SaveComponentSystem<TEntity> : ReactiveSystem<TEntity> where TEntity : class, IEntity
	{
		string _saveKey;
		Context<TEntity> _context;
		IMatcher<TEntity> _matcher;
		Contexts _contexts;

		public SaveComponentSystem(Contexts contexts, Context<TEntity> context, string saveKey) : base(context)
		{
			_contexts = contexts;
			_context = context;
			_saveKey = saveKey;
		}

		protected abstract int GetComponentIDX();

		protected override ICollector<TEntity> GetTrigger(IContext<TEntity> context)
		{
			// The base constructor calls GetTrigger, so _matcher is set here before any Execute.
			// GetComponentIDX must therefore not depend on fields set in a subclass constructor.
			_matcher = Matcher<TEntity>.AllOf(GetComponentIDX());

			return context.CreateCollector(_matcher.AddedOrRemoved());
		}

		protected override bool Filter(TEntity entity)
		{
			return true;
		}

		protected override void Execute(List<TEntity> entities)
		{
			SaveState(entities);
			_contexts.meta.flagSaveRequest = true;
		}

		void SaveState(List<TEntity> entites)
		{
			foreach (TEntity e in entites)
			{
				// The first entity that still holds the component wins, e.g. [A removed, B added]
				// saves B's component; if none hold it, the key is deleted.
				if (_matcher.Matches (e))
				{
					PersistentStorage.SetObject (_saveKey, e.GetComponent(GetComponentIDX()));
					return;
				}
			}
			PersistentStorage.DeleteKey (_saveKey);
		}
	}
}
