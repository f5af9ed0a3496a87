/*
 * Three status bar behaviours, numbered 0 to 2 starting from Ignore.
 */
namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		Ignore = 0,
		RespectButtons,
		Respect
	}
}
