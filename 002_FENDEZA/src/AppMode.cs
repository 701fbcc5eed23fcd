/*
 * Names three modes, Developing, Android and IOS, numbered 0, 1 and 2 in that order.
 */
namespace FENDEZA
{
	public enum AppMode
	{
		Developing,
		Android,
		IOS,
	}
}
