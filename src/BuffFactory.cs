/*
 * Builds buff objects from a type and a parameter through the Zenject container. The container
 * injects the constructor's other dependencies and passes the float as an extra argument.
 */
using Zenject;

namespace Zalvevex
{
	public class BuffFactory
	{
		private readonly DiContainer _container;

		public BuffFactory(DiContainer container)
		{
			_container = container;
		}

		public BuffBase Create(BuffEntry entry)
		{
			return Create(entry.buff, entry.param);
		}

		public BuffBase Create(BuffType buffType, float param)
		{
			switch (buffType)
			{
				case BuffType.Coin:
					return _container.Instantiate<CoinBuff>(new object[] {param});
				case BuffType.Exp:
					return _container.Instantiate<ExpBuff>(new object[] {param});
				case BuffType.Point:
					return _container.Instantiate<PointBuff>(new object[] {param});
				case BuffType.Frenzy:
					return _container.Instantiate<FrenzyBuff>(new object[] {param});
			}

			// Any type without a case here yields null, so callers must be ready for it.
			return null;
		}
	}
}
