/*
 * Builds TextMeshPro rich-text strings for currency and point icons and colours.
 */
namespace Zalvevex
{
	public static class SpriteConsts
	{
		public const string gem = "<sprite name=Diamond>";
		public const string coin = "<sprite name=Coin>";
		public const string point = "<sprite name=Point>";
		/// <summary>
		/// redColor opens a colour tag, and colorEnd must close it.
		/// </summary>
		public const string redColor = "<color=#ff533c>";
		public const string colorEnd = "</color>";

		/// <summary>
		/// Appends the icon tag after the number, so GemPrice(5) gives 5 followed by the gem sprite
		/// tag.
		/// </summary>
		public static string GemPrice(int gems)
		{
			return gems + gem;
		}

		public static string CoinPrice(int coins)
		{
			return coins + coin;
		}

		public static string PointsText(int points)
		{
			return points + point;
		}
	}
}
