// A stand-in for the Revit API, written from the callers in the Revit parts.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>The built-in parameters the callers name; each has its own negative number, as in the host.</summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        /// <summary>
        /// Only the members the callers name are listed, numbered in one run from -1001000 in name
        /// order. Revit's enum has many more members with its own numbers, so integer values cast
        /// from these members do not match the host's.
        /// </summary>
        ALL_MODEL_COST = -1001000,
        ALL_MODEL_DESCRIPTION = -1001001,
        ALL_MODEL_INSTANCE_COMMENTS = -1001002,
        ALL_MODEL_MANUFACTURER = -1001003,
        ALL_MODEL_MARK = -1001004,
        ALL_MODEL_TYPE_COMMENTS = -1001005,
        ALL_MODEL_TYPE_NAME = -1001006,
        ALL_MODEL_URL = -1001007,
        DIM_REFERENCE_COUNT = -1001008,
        ELEM_FAMILY_AND_TYPE_PARAM = -1001009,
        ELEM_TYPE_PARAM = -1001010,
        FAMILY_CONTENT_PART_TYPE = -1001011,
        FAMILY_LINE_LENGTH_PARAM = -1001012,
        FBX_ASSET_PART_TYPE = -1001013,
        FBX_LIGHT_PHOTOMETRIC_FILE_CACHE = -1001014,
        FBX_LIGHT_WATTAGE = -1001015,
        ID_PARAM = -1001016,
        INSTANCE_FREE_HOST_OFFSET_PARAM = -1001017,
        LEVEL_ELEV = -1001018,
        LIGHTING_FIXTURE_TILT_ANGLE = -1001019,
        MATERIAL_ID_PARAM = -1001020,
        OMNICLASS_CODE = -1001021,
        PHASE_CREATED = -1001022,
        RBS_ELEC_APPARENT_CURRENT_PARAM = -1001023,
        RBS_ELEC_APPARENT_CURRENT_PHASE_A_PARAM = -1001024,
        RBS_ELEC_APPARENT_CURRENT_PHASE_B_PARAM = -1001025,
        RBS_ELEC_APPARENT_CURRENT_PHASE_C_PARAM = -1001026,
        RBS_ELEC_APPARENT_LOAD = -1001027,
        RBS_ELEC_BALANCED_LOAD = -1001028,
        RBS_ELEC_CIRCUIT_LENGTH_PARAM = -1001029,
        RBS_ELEC_CIRCUIT_NAME = -1001030,
        RBS_ELEC_CIRCUIT_NUMBER = -1001031,
        RBS_ELEC_CIRCUIT_PANEL_PARAM = -1001032,
        RBS_ELEC_CIRCUIT_RATING_PARAM = -1001033,
        RBS_ELEC_CIRCUIT_START_SLOT = -1001034,
        RBS_ELEC_CIRCUIT_TYPE = -1001035,
        RBS_ELEC_CIRCUIT_WIRE_SIZE_PARAM = -1001036,
        RBS_ELEC_CIRCUIT_WIRE_TYPE_PARAM = -1001037,
        RBS_ELEC_ENCLOSURE = -1001038,
        RBS_ELEC_NUMBER_OF_POLES = -1001039,
        RBS_ELEC_PANEL_NAME = -1001040,
        RBS_ELEC_POWER_FACTOR = -1001041,
        RBS_ELEC_ROOM_AVERAGE_ILLUMINATION = -1001042,
        RBS_ELEC_ROOM_CAVITY_RATIO = -1001043,
        RBS_ELEC_ROOM_REFLECTIVITY_CEILING = -1001044,
        RBS_ELEC_ROOM_REFLECTIVITY_FLOOR = -1001045,
        RBS_ELEC_ROOM_REFLECTIVITY_WALLS = -1001046,
        RBS_ELEC_TRUE_CURRENT_PARAM = -1001047,
        RBS_ELEC_TRUE_LOAD = -1001048,
        RBS_ELEC_TRUE_LOAD_PHASE_A = -1001049,
        RBS_ELEC_TRUE_LOAD_PHASE_B = -1001050,
        RBS_ELEC_TRUE_LOAD_PHASE_C = -1001051,
        RBS_ELEC_VOLTAGE = -1001052,
        RBS_ELEC_VOLTAGE_DROP_PARAM = -1001053,
        RBS_ROOM_COEFFICIENT_UTILIZATION = -1001054,
        RBS_WIRE_CIRCUIT_LOAD_NAME = -1001055,
        ROOM_AREA = -1001056,
        ROOM_LEVEL_ID = -1001057,
        ROOM_LIGHTING_CALC_WORKPLANE = -1001058,
        ROOM_NAME = -1001059,
        ROOM_NUMBER = -1001060,
        SYMBOL_NAME_PARAM = -1001061,
    }

    /// <summary>What the stand-in knows of each built-in parameter: the storage type of its values and whether users may set it.</summary>
    internal static class BuiltInParameterInfo
    {
        private static readonly Dictionary<BuiltInParameter, StorageType> StorageTypes = new Dictionary<BuiltInParameter, StorageType>
        {
            [BuiltInParameter.ALL_MODEL_COST] = StorageType.Double,
            [BuiltInParameter.ALL_MODEL_DESCRIPTION] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_MANUFACTURER] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_MARK] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_TYPE_COMMENTS] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_TYPE_NAME] = StorageType.String,
            [BuiltInParameter.ALL_MODEL_URL] = StorageType.String,
            [BuiltInParameter.DIM_REFERENCE_COUNT] = StorageType.Integer,
            [BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM] = StorageType.ElementId,
            [BuiltInParameter.ELEM_TYPE_PARAM] = StorageType.ElementId,
            [BuiltInParameter.FAMILY_CONTENT_PART_TYPE] = StorageType.Integer,
            [BuiltInParameter.FAMILY_LINE_LENGTH_PARAM] = StorageType.Double,
            [BuiltInParameter.FBX_ASSET_PART_TYPE] = StorageType.Integer,
            [BuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE_CACHE] = StorageType.String,
            [BuiltInParameter.FBX_LIGHT_WATTAGE] = StorageType.Double,
            [BuiltInParameter.ID_PARAM] = StorageType.ElementId,
            [BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM] = StorageType.Double,
            [BuiltInParameter.LEVEL_ELEV] = StorageType.Double,
            [BuiltInParameter.LIGHTING_FIXTURE_TILT_ANGLE] = StorageType.Double,
            [BuiltInParameter.MATERIAL_ID_PARAM] = StorageType.ElementId,
            [BuiltInParameter.OMNICLASS_CODE] = StorageType.String,
            [BuiltInParameter.PHASE_CREATED] = StorageType.ElementId,
            [BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_A_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_B_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_C_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_APPARENT_LOAD] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_BALANCED_LOAD] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_LENGTH_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_NAME] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_NUMBER] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_PANEL_PARAM] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_RATING_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_START_SLOT] = StorageType.Integer,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_TYPE] = StorageType.Integer,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_SIZE_PARAM] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_TYPE_PARAM] = StorageType.ElementId,
            [BuiltInParameter.RBS_ELEC_ENCLOSURE] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES] = StorageType.Integer,
            [BuiltInParameter.RBS_ELEC_PANEL_NAME] = StorageType.String,
            [BuiltInParameter.RBS_ELEC_POWER_FACTOR] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_ROOM_AVERAGE_ILLUMINATION] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_ROOM_CAVITY_RATIO] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_CEILING] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_FLOOR] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_ROOM_REFLECTIVITY_WALLS] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_TRUE_CURRENT_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_TRUE_LOAD] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_A] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_B] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_C] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_VOLTAGE] = StorageType.Double,
            [BuiltInParameter.RBS_ELEC_VOLTAGE_DROP_PARAM] = StorageType.Double,
            [BuiltInParameter.RBS_ROOM_COEFFICIENT_UTILIZATION] = StorageType.Double,
            [BuiltInParameter.RBS_WIRE_CIRCUIT_LOAD_NAME] = StorageType.String,
            [BuiltInParameter.ROOM_AREA] = StorageType.Double,
            [BuiltInParameter.ROOM_LEVEL_ID] = StorageType.ElementId,
            [BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE] = StorageType.Double,
            [BuiltInParameter.ROOM_NAME] = StorageType.String,
            [BuiltInParameter.ROOM_NUMBER] = StorageType.String,
            [BuiltInParameter.SYMBOL_NAME_PARAM] = StorageType.String,
        };

        public static StorageType StorageTypeOf(BuiltInParameter parameter) =>
            StorageTypes.TryGetValue(parameter, out var type) ? type : StorageType.None;

        public static StorageType StorageTypeOf(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Text:
                case ParameterType.URL:
                case ParameterType.MultilineText:
                    return StorageType.String;
                case ParameterType.Integer:
                case ParameterType.YesNo:
                    return StorageType.Integer;
                case ParameterType.Material:
                case ParameterType.FamilyType:
                    return StorageType.ElementId;
                case ParameterType.Invalid:
                    return StorageType.None;
                default:
                    return StorageType.Double;
            }
        }

        /// <summary>The id of an element and the count of a dimension's references are the host's to say.</summary>
        public static bool IsReadOnly(BuiltInParameter parameter) =>
            parameter == BuiltInParameter.ID_PARAM || parameter == BuiltInParameter.DIM_REFERENCE_COUNT;
    }

    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA = -5000100,
        PG_TEXT = -5000101,
        PG_IDENTITY_DATA = -5000102,
        PG_ELECTRICAL = -5000103,
        PG_GEOMETRY = -5000104,
        PG_CONSTRAINTS = -5000105,
    }

    public enum ParameterType
    {
        Invalid = 0,
        Text,
        Integer,
        Number,
        Length,
        Area,
        Volume,
        Angle,
        URL,
        Material,
        YesNo,
        /// <summary>
        /// Revit's ParameterType has further members after YesNo, such as force types, so
        /// MultilineText and the members after it carry other numbers in Revit than the ones this
        /// shortened list gives them.
        /// </summary>
        MultilineText,
        FamilyType,
        ElectricalPower,
        ElectricalCurrent,
        ElectricalPotential,
    }
}
