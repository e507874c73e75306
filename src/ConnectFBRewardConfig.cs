/*
 * Serializable config holding the soft and hard currency amounts granted for connecting Facebook.
 */
using System;

namespace Zalvevex
{
	[Serializable]
	public class ConnectFBRewardConfig
	{
		public int softCurrency;
		public int hardCurrency;
	}
}
