/*
 * Copies the room environment fields and LumRoomData from an ScsRoomContour onto an
 * ElRoomExtension. If either argument is of another type, the call returns without changing
 * anything.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.ObjectLib.WireCommon.BuildingModel.Environment;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN.ElContours;

public class ElRoomSpecialConverter : IAppSpecificFieldsConverter
{
    [Obsolete]
    public void CopyFields(
        IAcadObject srcObj,
        IAcadObject extension)
    {
        if (srcObj is not ScsRoomContour src)
        {
            return;
        }

        if (extension is not ElRoomExtension dest)
        {
            return;
        }

        dest.LumRoomData = src.LumRoomData;
        dest.EnvRoomCategory = src.EnvRoomCategory;
        dest.EnvExplCategory = src.EnvExplCategory;
        dest.EnvFireCategory = src.EnvFireCategory;
        dest.EnvExplosionMixtureCategory = src.EnvExplosionMixtureCategory;
        dest.EnvExplosionMixtureGroup = src.EnvExplosionMixtureGroup;
        dest.EnvSurrounding = src.EnvSurrounding;
        dest.EnvTemperature = src.EnvTemperature;
        // The destination holds the light-look category as a string, so the source enum value goes
        // through EnumManager.GetStringValue.
        dest.EnvironmentLightLookCategory = EnumManager.GetStringValue(src.EnvLightLookCategory);
        dest.EnvLumLl = src.EnvLumLl;
    }
}
