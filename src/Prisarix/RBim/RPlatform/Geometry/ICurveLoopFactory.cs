using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Curve loop factory
    /// </summary>
    public interface ICurveLoopFactory
    {
        /// <summary>
        /// Create curve loop from IEnumerable of Curve's
        /// </summary>
        /// <param name="curves">Curves</param>
        /// <returns>
        /// Curve loop
        /// </returns>
        ICurveLoop Create(IEnumerable<ICurve> curves);
    }
}
