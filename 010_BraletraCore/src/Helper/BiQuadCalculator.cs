using Braletra.Core.DataStructs.Base;
using Lannotor.Core;

namespace Braletra.Core.Helper
{
    // PLACEHOLDER written by the coordinator so that 005 compiles; to be completed.
    public class BiQuadCalculator
    {
        public static double GetQFactor(DataSingleBiQuad.QSelection selection)
        {
            return 0.707;
        }
    }
}
