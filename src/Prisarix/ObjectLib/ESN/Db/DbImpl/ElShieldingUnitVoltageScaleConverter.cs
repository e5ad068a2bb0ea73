/*
 * Maps each ElShieldingUnitVoltageScale member to its numeric voltage as a double, in a flat
 * alternating member, value array.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

public sealed class ElShieldingUnitVoltageScaleConverter : IDataOldFieldEnumConverter {
    public object[] Values {
        get {
            // For example, V_24 is immediately followed by 24d.
            return new object[] {
                    ElShieldingUnitVoltageScale.V_12, 12d,
                    ElShieldingUnitVoltageScale.V_24, 24d,
                    ElShieldingUnitVoltageScale.V_36, 36d,
                    ElShieldingUnitVoltageScale.V_42, 42d
                };
        }
    }
}
