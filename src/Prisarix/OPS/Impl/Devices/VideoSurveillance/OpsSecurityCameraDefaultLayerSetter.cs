/*
 * Creates three fixed-name layers on a security camera's paper, passing each name to the injected
 * layer-setter service through SetupObject.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices.VideoSurveillance;

[Component, UsedImplicitly]
internal sealed class OpsSecurityCameraDefaultLayerSetter : IDefaultDataSetterT<OpsSecurityCamera>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public OpsSecurityCameraDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // Rejecting a null dependency here lets SetupObject call it without its own check.
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter);
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(OpsSecurityCamera objToSetup)
    {
        // All three layers go to the same paper taken from the camera's AcId.
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OpsSecurityCamera_OBSERVATION_LINES");
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OpsSecurityCamera_OBSERVATION_TRAPEZIUM");
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OpsSecurityCamera_OBSERVATION_ZONE");
    }
}
