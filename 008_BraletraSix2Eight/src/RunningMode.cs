/*
 * Operating modes with explicit values that leave gaps; ChartCalculator adds 6.0 to its computed
 * absorptions only in Mode8to12AS.
 */
namespace Braletra.Six2Eight
{
    public enum RunningMode
    {
        Undefined = -1,
        Mode8to12AS = 0,
        Mode6to8AS = 1,
        Mode8to12Pro = 2,
        ModePIC8 = 3,
        Mode4to6 = 10,
        Mode6to8 = 20,
        ModeD24 = 30,
        ModeD26 = 40,
		ModeD21304 = 50,
		ModeD608 = 51,
		SLBMode = 52,
		SLB1 = 53,
		SLB1_Level = 54,
		SLB2 = 55,
		SLB3 = 56,
		SLB3_Level = 57,
		Mode8 = 58,
		Mode6to7 = 59,
		T102000Duo = 60,
		T103000 = 61,
		T104000 = 62
    }
}
