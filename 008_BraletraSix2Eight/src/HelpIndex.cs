/*
 * Help topic indices: screen topics run from 0 to 10, the four Pdf entries start at 1000, and
 * Undefined is -1.
 */
namespace Braletra.Six2Eight
{
	public enum HelpIndex : int
	{
		Undefined = -1,
		Main = 0,
		SettingsOverview = 1,
		EQ = 2,
		Crossover = 3,
		MixerMainCh = 4,
		MixerCh5 = 5,
		MixerCh6 = 6,
		MixerOpt = 7,
		TimeDelay = 8,
		Level = 9,
		Phase = 10,
		MixerMainPdf = 1000,
		MixerAux5Pdf = 1001,
		MixerAux6Pdf = 1002,
		MixerOptPdf = 1003
	}
}
