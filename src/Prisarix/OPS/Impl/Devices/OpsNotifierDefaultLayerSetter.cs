/*
 * Assigns a default drawing layer to a notifier based on the notifier type stored in its database
 * record, then creates three more notifier layers in the notifier's document. The object is
 * registered as a component and receives its layer helper through the constructor.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.OPS.Db.Enums;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices;

[Component]
internal sealed class OpsNotifierDefaultLayerSetter : IDefaultDataSetterT<OpsNotifier>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public OpsNotifierDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter);

        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(OpsNotifier objToSetup)
    {
        // A null Db or a type with no case here sets no default layer, but the three layers below
        // are still created.
        switch (objToSetup.Db?.NotifierType)
        {
            case OpsNotifierTypeEnum.SOUND:
                _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsNotifier_SOUND");
                break;

            case OpsNotifierTypeEnum.VIBRO:
                _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsNotifier_POINTER");
                break;

            case OpsNotifierTypeEnum.VOICE:
                _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsNotifier_DISCUSSION");
                break;

            case OpsNotifierTypeEnum.COMBINED:
                _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsNotifier_COMBINED");
                break;

            case OpsNotifierTypeEnum.LIGHT:
                _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsNotifier_LIGHT");
                break;
        }

        // The extra layers are created in the notifier's own document, taken from its AcId, and
        // not in the current document.
        var documentId = objToSetup.AcId.paperId;

        _defaultLayerSetter.CreateLayer(documentId, "OpsNotifier_AXE");
        _defaultLayerSetter.CreateLayer(documentId, "OpsNotifier_CONE");
        _defaultLayerSetter.CreateLayer(documentId, "OpsNotifier_SUPPORTING_VECTOR");
    }
}
