using System.CodeDom.Compiler;
using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.DataStructs
{
    /// <summary>
    /// Delay value per channel, all 18 starting at 0. Its component type is Delay.
    /// </summary>
    public class DataTimeDelay : DataChannelBase
    {
        public DataTimeDelay()
        {
            _componentType = ComponentType.Delay;
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i] = 0;
            }
        }
    }
}
