/*
 * Base for a view fragment that carries a layer name, an object handle and three accumulated
 * rotation angles. Subclasses supply the moving, emptiness and view-part transfer logic.
 */
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    public abstract class ViewPart : IViewPart, System.IEquatable<ViewPart>
    {
        public HandleId ObjectHandle { get; set; }
        public string LayerName { get; set; }

        public double AlphaRot { get; private set; }
        public double BetaRot { get; private set; }
        public double GammaRot { get; private set; }

        public bool Is3DRotateByUgo { get; }

        public abstract void SetViewPart(IWoCadView3DParts woWrap);

        /// <summary>
        /// Rotations add up rather than replace. Calling Rotate(10, 0, 0) twice leaves AlphaRot at
        /// 20. ResetRotation is the only way back to zero.
        /// </summary>
        public void Rotate(double alpha, double beta, double gamma)
        {
            AlphaRot += alpha;
            BetaRot += beta;
            GammaRot += gamma;
        }

        public void ResetRotation()
        {
            AlphaRot = 0.0d;
            BetaRot = 0.0d;
            GammaRot = 0.0d;
        }

        public abstract void Move(double moveX, double moveY, double moveZ);
        public abstract bool IsEmpty { get; }


        /// <summary>
        /// Delegates to the layered constructor with an empty layer name.
        /// </summary>
        protected ViewPart(bool rotate3DByUgo, double alphaRot = 0.0d, double betaRot = 0.0d, double gammaRot = 0.0d)
            : this(rotate3DByUgo, string.Empty, alphaRot, betaRot, gammaRot)
        {
        }

        protected ViewPart(bool rotate3DByUgo, string layerName, double alphaRot = 0.0d, double betaRot = 0.0d, double gammaRot = 0.0d)
        {
            Is3DRotateByUgo = rotate3DByUgo;
            AlphaRot = alphaRot;
            BetaRot = betaRot;
            GammaRot = gammaRot;
            LayerName = layerName;
        }

        /// <summary>
        /// Equality compares the three angles within a tolerance, plus an exact layer name.
        /// ObjectHandle and Is3DRotateByUgo are not part of the comparison.
        /// </summary>
        public bool Equals(ViewPart? other)
        {
            if (other == null)
            {
                return false;
            }

            return AlphaRot.EqualsWithEpsilon(other.AlphaRot) &&
                   BetaRot.EqualsWithEpsilon(other.BetaRot) &&
                   GammaRot.EqualsWithEpsilon(other.GammaRot) &&
                   LayerName == other.LayerName;
        }
    }
}
