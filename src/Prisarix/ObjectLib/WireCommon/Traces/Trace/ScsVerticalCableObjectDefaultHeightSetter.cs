/*
 * Applies a default mounting height to a vertical cable object when it is set up. A height record
 * is looked up under the object's runtime type name. When a record is found, its millimetre height
 * is copied onto the object and the view is refreshed. When none is found, the object is left
 * untouched.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
    [Component]
    internal sealed class ScsVerticalCableObjectDefaultHeightSetter : IDefaultDataSetterT<ScsVerticalCableObject>
    {
        private readonly ICaeHeightManager _heightManager;

        public ScsVerticalCableObjectDefaultHeightSetter(ICaeHeightManager heightManager)
        {
            Guard.ThrowIf.Argument.IsNull(heightManager, nameof(heightManager));
            _heightManager = heightManager;
        }

        public void SetupObject(ScsVerticalCableObject objToSetup)
        {
            // The record name comes from GetType, so a derived type looks up its own name rather
            // than ScsVerticalCableObject.
            var defaultHeight = _heightManager.GetHeightRecord(GetDefaultHeightName(objToSetup));
            if (defaultHeight == null)
            {
                return;
            }

            objToSetup.MountingHeightMm = defaultHeight.HeightMm;
            // The view is refreshed only after a height has actually been assigned.
            objToSetup.UpdateView(false);
        }

        private string GetDefaultHeightName(IAcadObject objToSetup) => objToSetup.GetType().Name;

    }
}
