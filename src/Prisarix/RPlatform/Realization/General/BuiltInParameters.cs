/*
 * Maps Revit's BuiltInParameter enum members to RevitElementId values for IBuiltInParameters. A
 * single static helper, ToId, turns an enum member into its integer value and wraps it. Every
 * property is a get-only auto-property whose initializer calls that helper once when an instance
 * is created, so each instance holds its own fixed ids. Several property names differ from the
 * enum member they read, so trace values by the enum name on the right.
 */
using Autodesk.Revit.DB;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// The interface and every RevitElementId are written with their full namespace because this
    /// file imports only Autodesk.Revit.DB.
    /// </summary>
    sealed class BuiltInParameters : Prisarix.RBim.RPlatform.General.IBuiltInParameters
    {
        /// <summary>
        /// Casting the enum yields its underlying int, the same number the API uses for that
        /// parameter. Enum members are compile-time constants, so the number is fixed into this
        /// assembly at build time, and a member missing from the referenced API fails the build
        /// rather than the call. Being static, the helper can be called from the instance property
        /// initializers.
        /// </summary>
        private static Prisarix.RBim.RPlatform.General.RevitElementId ToId(BuiltInParameter parameter) => new Prisarix.RBim.RPlatform.General.RevitElementId((int)parameter);

        public Prisarix.RBim.RPlatform.General.RevitElementId RoomNumber { get; } = ToId(BuiltInParameter.ROOM_NUMBER);

        public Prisarix.RBim.RPlatform.General.RevitElementId RoomName { get; } = ToId(BuiltInParameter.ROOM_NAME);

        /// <summary>
        /// The room lighting inputs are separate ids, one per value: ceiling, floor and wall
        /// reflectivity, cavity ratio, average illumination and coefficient of utilization.
        /// RoomArea sits among them only by declaration order.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecRoomReflectivityCeiling { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_CEILING);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecRoomReflectivityFloor { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_FLOOR);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecRoomReflectivityWalls { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_WALLS);

        public Prisarix.RBim.RPlatform.General.RevitElementId RoomArea { get; } = ToId(BuiltInParameter.ROOM_AREA);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecRoomCavityRatio { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_CAVITY_RATIO);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecRoomAverageIllumination { get; } = ToId(BuiltInParameter.RBS_ELEC_ROOM_AVERAGE_ILLUMINATION);

        /// <summary>
        /// This one comes from an RBS_ROOM member, without the ELEC part its neighbours have.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId RbsRoomCoefficientUtilization { get; } = ToId(BuiltInParameter.RBS_ROOM_COEFFICIENT_UTILIZATION);

        public Prisarix.RBim.RPlatform.General.RevitElementId ElemFamilyAndTypeParam { get; } = ToId(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId DimReferenceCount { get; } = ToId(BuiltInParameter.DIM_REFERENCE_COUNT);

        /// <summary>
        /// Circuit parameters such as voltage, poles, length, wire type and the load values follow.
        /// Each is one enum member cast to its int, with no lookup at run time.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecVoltage { get; } = ToId(BuiltInParameter.RBS_ELEC_VOLTAGE);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitType { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_TYPE);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecVoltageDropParam { get; } = ToId(BuiltInParameter.RBS_ELEC_VOLTAGE_DROP_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecNumberOfPoles { get; } = ToId(BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitLengthParam { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_LENGTH_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitWireTypeParam { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_TYPE_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecApparentLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecBalancedLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_BALANCED_LOAD);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecTrueLoad { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD);

        /// <summary>
        /// Phases A, B and C get one id each, beside the unsplit RbsElecTrueLoad, and the same
        /// pattern repeats for apparent current further down.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecTrueLoadPhaseA { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_A);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecTrueLoadPhaseB { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_B);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecTrueLoadPhaseC { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_C);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecTrueCurrentParam { get; } = ToId(BuiltInParameter.RBS_ELEC_TRUE_CURRENT_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecPanelName { get; } = ToId(BuiltInParameter.RBS_ELEC_PANEL_NAME);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitName { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitPanelParam { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_PANEL_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitNumber { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_NUMBER);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsWireCircuitLoadName { get; } = ToId(BuiltInParameter.RBS_WIRE_CIRCUIT_LOAD_NAME);

        public Prisarix.RBim.RPlatform.General.RevitElementId AllModelMark { get; } = ToId(BuiltInParameter.ALL_MODEL_MARK);

        public Prisarix.RBim.RPlatform.General.RevitElementId FamilyContentPartType { get; } = ToId(BuiltInParameter.FAMILY_CONTENT_PART_TYPE);

        public Prisarix.RBim.RPlatform.General.RevitElementId FamilyLineLengthParam { get; } = ToId(BuiltInParameter.FAMILY_LINE_LENGTH_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId InstanceFreeHostOffsetParam { get; } = ToId(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId IdParam { get; } = ToId(BuiltInParameter.ID_PARAM);

        /// <summary>
        /// The property name drops part of the enum name: FbxAssetType reads FBX_ASSET_PART_TYPE.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId FbxAssetType { get; } = ToId(BuiltInParameter.FBX_ASSET_PART_TYPE);

        public Prisarix.RBim.RPlatform.General.RevitElementId OmniClassCode { get; } = ToId(BuiltInParameter.OMNICLASS_CODE);

        /// <summary>
        /// LightPhotometricFileCache drops the FBX prefix of FBX_LIGHT_PHOTOMETRIC_FILE_CACHE.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId LightPhotometricFileCache { get; } = ToId(BuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE_CACHE);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecPowerFactor { get; } = ToId(BuiltInParameter.RBS_ELEC_POWER_FACTOR);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecApparentCurrentParam { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PARAM);

        /// <summary>
        /// The per-phase apparent currents mirror the per-phase true loads above, with one id for
        /// each of phases A, B and C.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecApparentCurrentPhaseAParam { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_A_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecApparentCurrentPhaseBParam { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_B_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecApparentCurrentPhaseCParam { get; } = ToId(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_C_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitRatingParam { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_RATING_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecCircuitWireSizeParam { get; } = ToId(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_SIZE_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId RbsElecEnclosure { get; } = ToId(BuiltInParameter.RBS_ELEC_ENCLOSURE);

        /// <summary>
        /// MaterialId reads MATERIAL_ID_PARAM, and InstanceComments below reads
        /// ALL_MODEL_INSTANCE_COMMENTS. Search by those enum names rather than the property names.
        /// </summary>
        public Prisarix.RBim.RPlatform.General.RevitElementId MaterialId { get; } = ToId(BuiltInParameter.MATERIAL_ID_PARAM);

        public Prisarix.RBim.RPlatform.General.RevitElementId InstanceComments { get; } = ToId(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
    }
}
