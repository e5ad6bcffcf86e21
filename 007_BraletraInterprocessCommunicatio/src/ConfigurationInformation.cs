/*
 * Mutable static settings: a net.tcp URL template with a {0} placeholder, and the string "5555".
 */
namespace Braletra.InterprocessCommunication.Interface
{
	public static class ConfigurationInformation
	{
		public static string URL = "net.tcp://localhost:{0}/DSPAutomation";

		public static string Address = "5555";

	}
}
