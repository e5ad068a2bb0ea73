/*
 * Places a new ElComplexBoard on a default layer by delegating to the injected
 * IObjectDefaultLayerSetter with a fixed string key.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Electrica;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards;

//  Задаёт объекту параметры по умолчанию.
[Component]
internal sealed class ElComplexBoardDefaultLayerSetter : IDefaultDataSetterT<ElComplexBoard>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ElComplexBoardDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // A null setter is rejected here, so SetupObject can use the field without checks.
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    #region IDefaultDataSetter Members
    public void SetupObject(ElComplexBoard objToSetup)
    {
        // The key is a literal, not derived from the type, so renaming the class does not change
        // the key the layer setter receives.
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElComplexBoard");
    }
    #endregion IDefaultDataSetter Members
}
