/*
 * Gives House the value 9 and HouseOverview the value 10.
 */
namespace FENDEZA
{
	public enum UnityLayer
	{
		House = 9,
		HouseOverview = 10,
	}
}
