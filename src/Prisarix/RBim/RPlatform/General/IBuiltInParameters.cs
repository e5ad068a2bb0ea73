/*
 * Read-only lookup of parameter identifiers: every member returns a RevitElementId and none takes
 * arguments, so an implementation maps each name to one id. The table is reached through
 * IRevitApplication.BuiltInParameters. Its ids are the kind the other interfaces here accept where
 * a built-in parameter is meant, such as IRevitElement.GetParameter(RevitElementId),
 * IRevitScheduleDefinition.AddField and GetSchedulableField, and the value of
 * IRevitDefinition.BuiltInParameterId.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IBuiltInParameters
    {
        /// <summary>
        /// Room identity ids; RoomArea sits further down with the reflectivity group.
        /// </summary>
        RevitElementId RoomNumber { get; }
        RevitElementId RoomName { get; }

        /// <summary>
        /// Reflectivity, cavity ratio, illumination and utilization ids, grouped here together with
        /// RoomArea.
        /// </summary>
        RevitElementId RbsElecRoomReflectivityCeiling { get; }
        RevitElementId RbsElecRoomReflectivityFloor { get; }
        RevitElementId RbsElecRoomReflectivityWalls { get; }
        RevitElementId RoomArea { get; }
        RevitElementId RbsElecRoomCavityRatio { get; }
        RevitElementId RbsElecRoomAverageIllumination { get; }
        RevitElementId RbsRoomCoefficientUtilization { get; }

        RevitElementId ElemFamilyAndTypeParam { get; }
        RevitElementId DimReferenceCount { get; }

        /// <summary>
        /// Electrical ids; the three TrueLoadPhase members give one id each for phases A, B and C,
        /// next to the overall TrueLoad.
        /// </summary>
        RevitElementId RbsElecVoltage { get; }
        RevitElementId RbsElecCircuitType { get; }
        RevitElementId RbsElecVoltageDropParam { get; }
        RevitElementId RbsElecNumberOfPoles { get; }
        RevitElementId RbsElecCircuitLengthParam { get; }
        RevitElementId RbsElecCircuitWireTypeParam { get; }
        RevitElementId RbsElecApparentLoad { get; }
        RevitElementId RbsElecBalancedLoad { get; }
        RevitElementId RbsElecTrueLoad { get; }
        RevitElementId RbsElecTrueLoadPhaseA { get; }
        RevitElementId RbsElecTrueLoadPhaseB { get; }
        RevitElementId RbsElecTrueLoadPhaseC { get; }
        RevitElementId RbsElecTrueCurrentParam { get; }
        RevitElementId RbsElecPanelName { get; }
        RevitElementId RbsElecCircuitName { get; }
        RevitElementId RbsElecCircuitPanelParam { get; }
        RevitElementId RbsElecCircuitNumber { get; } 
        RevitElementId RbsWireCircuitLoadName { get; }

        RevitElementId AllModelMark { get; }

        RevitElementId FamilyContentPartType { get; }
        RevitElementId FamilyLineLengthParam { get; }

        RevitElementId InstanceFreeHostOffsetParam { get; }
        RevitElementId IdParam { get; }
        
        RevitElementId FbxAssetType { get; }
        
        /// <summary>
        /// More electrical ids, again with a separate A, B and C set for apparent current.
        /// </summary>
        RevitElementId RbsElecPowerFactor { get; }
        RevitElementId RbsElecApparentCurrentParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseAParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseBParam { get; }
        RevitElementId RbsElecApparentCurrentPhaseCParam { get; }
        RevitElementId OmniClassCode { get; }
        RevitElementId LightPhotometricFileCache { get;  }
        RevitElementId RbsElecCircuitRatingParam { get; }
        RevitElementId RbsElecCircuitWireSizeParam { get; }

        RevitElementId RbsElecEnclosure { get; }

        RevitElementId MaterialId { get; }

        RevitElementId InstanceComments { get; }
    }
}
