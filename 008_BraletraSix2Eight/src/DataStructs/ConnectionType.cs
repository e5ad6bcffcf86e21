/*
 * Connection kinds as ints, with None at -1 and Switch at 255.
 */
namespace Braletra.Six2Eight.DataStructs
{
	public enum ConnectionType : int
	{
		None = -1,
		Bluetooth = 0,
		Coax,
		Optical,
		Switch = 255
	}
}
