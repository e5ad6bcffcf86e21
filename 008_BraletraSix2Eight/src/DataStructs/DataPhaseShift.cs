/*
 * Per-channel phase shift values tagged with the PhaseShift component type, with all 18 channels
 * explicitly set to 0.
 */
using System.CodeDom.Compiler;
using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.DataStructs
{
    public class DataPhaseShift : DataChannelBase
    {
        public DataPhaseShift()
        {
            _componentType = ComponentType.PhaseShift;
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i] = 0;
            }
        }
    }
}
