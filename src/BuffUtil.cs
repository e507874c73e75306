/*
 * Maps a buff instance back to its BuffType by checking its runtime type, the reverse of the
 * factory's switch. Unmatched instances, including null, throw.
 */
using System;

namespace Zalvevex
{
	public static class BuffUtil
	{
		public static BuffType Buff2Type(BuffBase buff)
		{
			if (buff is CoinBuff)
			{
				return BuffType.Coin;
			}

			if (buff is ExpBuff)
			{
				return BuffType.Exp;
			}

			if (buff is PointBuff)
			{
				return BuffType.Point;
			}

			if (buff is FrenzyBuff)
			{
				return BuffType.Frenzy;
			}

			throw new Exception("Unkown buff type: " + buff);
		}
	}
}
