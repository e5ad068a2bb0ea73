/*
 * Describes a sound emitter: its mount type, area position, rotation and optional cone, its size
 * and height in millimetres, and a source level returned per SoundFrequency.
 */
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public interface IOpsSoundEmitter
    {
        OpsNotifierMountType SoundEmitterType { get; }
        Point3d EmitterAreaPosition { get; }
        Point3d EmitterRotation { get; }
        /// <summary>
        /// ConeAngle sits beside HasCone, and the contract does not fix its value when HasCone is
        /// false.
        /// </summary>
        bool HasCone { get; }
        double ConeAngle { get; }

        /// <summary>
        /// Измеряется в мм
        /// </summary>
        double EmitterLinearSizeMm { get; }

        /// <summary>
        /// Измеряется в мм
        /// </summary>
        double EmitterHeightMm { get; }

        double GetSourceLevel(SoundFrequency frequency);        
    }
}
