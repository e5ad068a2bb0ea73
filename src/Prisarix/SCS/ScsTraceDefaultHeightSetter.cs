/*
 * Gives each new ScsTrace the default height stored under the key "ScsTrace" in the height
 * manager, in millimetres; when no such record exists, the trace keeps its current height.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.Utils;

namespace Prisarix.SCS;

[Component]
internal sealed class ScsTraceDefaultHeightSetter : IDefaultDataSetterT<ScsTrace>
{
    private readonly ICaeHeightManager _heightManager;

    public ScsTraceDefaultHeightSetter(ICaeHeightManager heightManager)
    {
        Guard.ThrowIf.Argument.IsNull(heightManager, nameof(heightManager));

        _heightManager = heightManager;
    }

    public void SetupObject(ScsTrace objToSetup)
    {
        var heghtRecord = _heightManager.GetHeightRecord("ScsTrace");
        if (heghtRecord is null)
        {
            return;
        }

        objToSetup.Height = heghtRecord.HeightMm;
    }
}
