// Stand-in for the Umeng game analytics SDK's Umeng.GA (pays, buys, uses, levels, bonuses): recorded
// in Analytics.Calls like the other calls.
namespace Umeng
{
	public class GA : Analytics
	{
		// where a payment came from
		public enum PaySource
		{
			AppStore = 1,
			Alipay = 2,
			Bank = 3,
			ChinaUnicom = 4,
			ChinaMobile = 5,
			ChinaTelecom = 6,
			PayPal = 7,
		}

		// who gave a bonus
		public enum BonusSource
		{
			Player = 1,
			Developer = 2,
			Game = 3,
		}

		public static void Pay(double cash, PaySource source, double coin) { Record("Pay", cash, source, coin); }
		public static void Pay(double cash, PaySource source, string item, int amount, double price) { Record("Pay", cash, source, item, amount, price); }
		public static void Buy(string item, int amount, double price) { Record("Buy", item, amount, price); }
		public static void Use(string item, int amount, double price) { Record("Use", item, amount, price); }
		public static void StartLevel(string level) { Record("StartLevel", level); }
		public static void FinishLevel(string level) { Record("FinishLevel", level); }
		public static void FailLevel(string level) { Record("FailLevel", level); }
		public static void Bonus(double coin, BonusSource source) { Record("Bonus", coin, source); }
		public static void Bonus(string item, int amount, double price, BonusSource source) { Record("Bonus", item, amount, price, source); }
	}
}
