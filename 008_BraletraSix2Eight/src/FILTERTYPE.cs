/*
 * Separates EQ components from Filter components, which are numbered separately.
 */
namespace Braletra.Six2Eight
{
	public enum FILTERTYPE : int
	{
		EQ = 0,
		Filter
	}
}
