/*
 * Applies an experience bonus while active. It creates a meta entity that carries the bonus value
 * and destroys that entity on deactivation.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class ExpBuff : BuffBase
	{
		private readonly float _expBonus;
		private readonly Contexts _contexts;

		private MetaEntity _buffEntity;

		public ExpBuff(Contexts contexts, float value)
		{
			_contexts = contexts;
			_expBonus = value;
		}

		public override void Activate()
		{
			_buffEntity = _contexts.meta.CreateEntity();
			_buffEntity.AddExperienceBuff(_expBonus);
		}

		public override void Deactivate()
		{
			// Relies on Activate having run first; otherwise _buffEntity is null.
			_buffEntity.Destroy();
		}

		private int BonusCallback(int points)
		{
			return Mathf.RoundToInt(points * _expBonus);
		}

		public override float Value { get { return _expBonus; } }
	}
}
