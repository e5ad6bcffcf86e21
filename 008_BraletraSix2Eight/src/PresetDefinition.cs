/*
 * Four presets valued 0 to 3; ChartCalculator rejects Undefined (-1).
 */
namespace Braletra.Six2Eight
{
	public enum PresetDefinition
	{
		Undefined = -1,
		Preset1,
		Preset2,
		Preset3,
		Preset4
	}
}
