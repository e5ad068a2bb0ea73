/*
 * Room lighting settings and results, and the contract also inherits IsRoomContour. It covers
 * calculation and count types, the lighting database id and its Type, reflection values, the
 * safety coefficient, required and calculated lux, heights in millimetres, calc mode, several
 * lighting counts and completion flags.
 */
using System;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public interface IScsLumRoomData : BrineRiaRoomContourProvider
    {
        CalculationType CalculationType { get; set; }

        LightingCountType LightingCountType { get; set; }

        int LightingDbId { get; set; }

        double LumLl { get; set; }

        /// <summary>
        /// Характеристика светильника
        /// </summary>
        string LightLook { get; set; }

        /// <summary>
        ///  CReflect В – Регион отражения стен. [0, 100, 10]
        /// </summary>
        double RoWalls { get; set; }

        /// <summary>
        ///  CReflect P – Регион отражения пола. [0, 100, 10].
        /// </summary>
        double RoSurface { get; set; }

        /// <summary>
        /// CReflect F – Регион отражения потолка. [0, 100, 10].
        /// </summary>
        double RoCeiling { get; set; }

        /// <summary>
        /// Settable here, while ILpmCalcData exposes its own read-only SafeCoefK.
        /// </summary>
        double SafeCoefK { get; set; }

        double ReqLux { get; }

        double CalcLux { get; set; }

        double WorkSurfaceHeightMm { get; set; }

        double LightingMountHeightMm {get;set;}

        ElLumLtCalcMode CalcMode { get; set; }
        Type LightingDbIdType { get; }

        /// <summary>
        /// Calculated, mounted and plain LightingCount are three separate counts, each set on its
        /// own through this contract.
        /// </summary>
        int CalcLightingsCount { get; set; }

        int MountedLightingsCount { get; set; }

        int StepOfCeilingTiles { get; set; }

        int LightingCount { get; set; }

        bool KiCalcComplete { get; set; }

        bool PmCalcComplete { get; set; }
    }
}
