/*
 * Puts manual point sensors on their own default layers and makes sure the three zone layers used
 * by the sensor's zone hatch exist on the object's paper.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Module.PointSensorZones;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

[Component]
internal sealed class OpsFirePointSensorDefaultLayerSetter : IDefaultDataSetterT<OpsFirePointSensor>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
    
    public OpsFirePointSensorDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // Construction fails when no layer setter is injected.
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter);
        _defaultLayerSetter = defaultLayerSetter;
    }
    
    public void SetupObject(OpsFirePointSensor objToSetup)
    {
        if (objToSetup.Db?.FirePointSensorType == OpsFirePointSensorTypeEnum.Handpoint)
            _defaultLayerSetter.SetDefaultLayer(objToSetup, $"{objToSetup.GetType().Name}_MANUAL");

        if (objToSetup.Db?.FirePointSensorType == OpsFirePointSensorTypeEnum.HandStartPoint)
            _defaultLayerSetter.SetDefaultLayer(objToSetup, $"{objToSetup.GetType().Name}_MANUAL_START");
        
        // Created for every sensor type, since any point sensor may draw a hatched zone on one of
        // these layers.
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OPS_FIRE_SENSOR_ZONE");
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OPS_CEIL_FIRE_SENSOR_ZONE");
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "OPS_FLOOR_FIRE_SENSOR_ZONE");
    }
}
