/*
 * Three preset categories, plus a callback that receives the current preset.
 */
namespace Braletra.Six2Eight.UserControls
{
	public enum PresetEnum : int
	{
		EQ = 0,
		Filter,
		Delay
	}
	public delegate void ChangePreset(PresetDefinition currentPreset);
}
