/*
 * Lets a caller ask an implementer to preselect a tab by index.
 */
namespace Braletra.Six2Eight.Interfaces
{
	public interface ITabPreSelection
	{
		void PreSelectTab(int index);
	}
}
