/*
 * Carries a list of chain segments together with five double results, all exposed as settable
 * properties of a value type.
 */
#region Using Directives

using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.CabelSupply;

#endregion

namespace Prisarix.Electrica
{
    public struct UpperSystemRResult
    {
        /// <summary>
        /// Null in a default instance.
        /// </summary>
        public IReadOnlyList<IChainSegment> Chains { get; set; }

        public double SystemRkzUpFull { get; set; }

        public double SystemRkzUp { get; set; }

        public double SystemXkzUp { get; set; }

        public double SystemRkzUp0 { get; set; }
        public double SystemXkzUp0 { get; set; }
    }
}
