/*
 * Base for bonuses that have an activate and deactivate lifecycle, plus a serializable entry that
 * pairs a buff type with its numeric parameter.
 */
using System;
using UnityEngine;

namespace Zalvevex
{
	public abstract class BuffBase
	{
		public abstract float Value { get; }

		public virtual void Activate() { }
		public virtual void Deactivate() { }
	}

	[Serializable]
	public struct BuffEntry
	{
		public BuffType buff;
		public float param;

		public BuffEntry(string buff, float param)
		{
			// Enum.Parse throws if the name matches no BuffType member.
			this.buff = (BuffType) Enum.Parse(typeof(BuffType), buff);
			this.param = param;
		}
	}
}
