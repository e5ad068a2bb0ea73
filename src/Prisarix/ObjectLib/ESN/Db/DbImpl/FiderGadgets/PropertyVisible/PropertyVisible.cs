/*
 * Holds filter providers that decide a property's visibility from a gadget flag. Each nested class
 * takes its gadget once and rejects null at construction. It then reports the flag's current value
 * on every Visible read, so visibility follows later changes to the gadget.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets.PropertyVisible
{
    public class PropertyVisible
    {
        public sealed class IsOvervoltageSuppressor : IFilterPropertyProvider
        {
            private readonly IDbElOvervoltageSuppressorGadget _gadget;

            public IsOvervoltageSuppressor(IDbElOvervoltageSuppressorGadget gadget)
            {
                Guard.ThrowIf.Argument.IsNull(gadget, nameof(gadget));

                _gadget = gadget;
            }

            #region IFilterPropertyProvider

            public bool Visible => _gadget.IsOvervoltageSuppressor;

            #endregion
        }

        /// <summary>
        /// Same pattern as above, driven by the gadget's current-transformer flag.
        /// </summary>
        public sealed class IsCurrentTransformer : IFilterPropertyProvider
        {
            private readonly IDbElCurrentTransformerGadget _gadget;

            public IsCurrentTransformer(IDbElCurrentTransformerGadget gadget)
            {
                Guard.ThrowIf.Argument.IsNull(gadget, nameof(gadget));

                _gadget = gadget;
            }

            #region IFilterPropertyProvider

            public bool Visible => _gadget.IsCurrentTransformer;

            #endregion
        }
    }
}
