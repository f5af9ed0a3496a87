/*
 * Click failure reasons numbered from zero: invalid or unrecognized URI, age gate, internal.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid = 0,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
