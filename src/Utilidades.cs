/// <summary>
/// Constants shared across the game: store and developer pages, the save file name, the PlayerPrefs
/// key prefix used by CoinsController, platform game IDs, and the start delay levels wait before
/// acting. It also holds the negative default vertical gravity that levels restore on exit, the
/// starting coins and hint price, and coin pack sizes paired with price strings kept as display
/// text.
/// </summary>
public class Utilidades
{
	public const string googleURL = "https://play.google.com/store/apps/details?id=com.example.snakegame";
	public const string appleURL = "https://itunes.apple.com/us/app/example-app/id0000000000";
	public const string googleMoreGamesUrl = "https://play.google.com/store/apps/developer?id=example_developer";
	public const string appleMoreGamesUrl = "https://itunes.apple.com/us/developer/example-developer/id0000000000";
	public const string dataFileName = "savedData.txt";
	public const string prefix = "weiner_";
	public const int initialUnlockLevel = 1;
	public const string appleGameID = "YOUR_APPLE_GAME_ID";
	public const string androidGameID = "YOUR_ANDROID_GAME_ID";
	public const float startLevelTime = 0.66f;

	public const float defaultGravityY = -12.81f;
	public const int defaultCoins = 50;
	public const int hintPrice = 25;

	public const int coinsItemValue1 = 100;
	public const int coinsItemValue2 = 225;
	public const int coinsItemValue3 = 550;
	public const int coinsItemValue4 = 1200;

	public const string CoinsPrice1 = "$0.99";
	public const string CoinsPrice2 = "$1.99";
	public const string CoinsPrice3 = "$4.99";
	public const string CoinsPrice4 = "$9.99";
}
