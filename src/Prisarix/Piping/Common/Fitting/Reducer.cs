/*
 * Models a coupling fitting that links to the Reducer record of a tube joint and builds one
 * rotated 3D element for the building model. BindToDb derives the record id from the joint's join
 * method, and OnClassificationFailed reuses BindToDb with null. GenerateModelObjects produces
 * nothing unless UGO data is available.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.Objects;

namespace Prisarix.Piping.Common.Fitting;

/// <summary>Муфта</summary>
[UgoType(6048, Text = PipingDBLocalizationDictionary.Муфта, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.Муфта)]
public sealed class Reducer : TbFittingBase, ITbObject, IAutoOrientedObject
{
    #region  Fields

    /// <summary>
    /// Used as the Version of the UgoType attribute.
    /// </summary>
    public const int Version = 9;

    #endregion

    #region Constructors

    public Reducer([NotNull] IAcadNet net) : base(net)
    {
    }

    #endregion

    #region  Properties

    /// <summary>Тип арматуры</summary>
    [Property(Category = PlatformLocalizationDictionary.КонструктивОбозначение, Text = PipingCommonLocalizationDictionary.ТипАрматуры, ReadOnly = true, TypeConverter = typeof(FixtureTypeValuesConverter))]
    [PropertyOrder(190)]
    public string? FixtureType => TbFixtures.GetNameByType(Db?.GetType());

    /// <summary>
    /// Db is DbRef cast to DbMuff and is null when DbRef is any other type. In that case
    /// FixtureType passes a null type to GetNameByType.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.КонструктивОбозначение)]
    public DbMuff? Db => DbRef as DbMuff;

    #endregion

    #region  IAcadObject implementation

    /// <summary> Bond to Db </summary>
    public override Type UserDbIdType => typeof(DbMuff);

    #endregion

    #region  Binding to database

    /// <summary> Привязка к базе данных </summary>
    public bool BindToDb(IDbObject? dbObject)
    {
        // A non-joint or null argument sets DbId to -1, and the method returns true on every path.
        if (dbObject is not DbTubeJoint dbTubeJoint)
        {
            DbId = -1;
            return true;
        }

        if (dbTubeJoint.JoinMethod == JoinMethodType.None)
        {
            DbId = -1;
        }
        else
        {
            // Uses the joint's Reducer record id, falling back to -1 when the joint has no
            // Reducer.
            DbId = dbTubeJoint.Reducer?.DbId ?? -1;
        }

        return true;
    }

    /// <summary>
    /// Null falls into BindToDb's first branch, leaving DbId at -1.
    /// </summary>
    public void OnClassificationFailed() => BindToDb(null);

    #endregion

    #region  Helper methods

    /// <summary> Generate element model</summary>
    protected override List<IBuildingModelObject> GenerateModelObjects(IAcadObject origObject, AcadSystemLayer layer, Point3d pos, List<IViewPart> viewParts, IAcadNet acadNet)
    {
        List<IBuildingModelObject> retVal = new();

        WoUgoData ugoData = default;
        // Failure to read UGO data yields an empty list.
        if (GetUgoData(out ugoData) == ErrCode.Ok)
        {
            GetAlphaBetaGammaAngles(out double alpha, out double beta, out double gamma);
            Matrix3D result = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);

            // The axes are the normalized X and Z of the rotation built from the alpha, beta and
            // gamma angles, and the center is the object's position on its trace.
            ElementModel elementModel = new(this, new TbElementModelDwgViewCreator(ugoData))
            {
                Center = AcadTrace.GetPositionOnTrace(this),
                Layer = Layer,
                AxisX = result.X.Normalize(),
                AxisZ = result.Z.Normalize(),
                HasLocalTransformation = false
            };
            elementModel.ViewParts.AddRange(GetGraphic3DView());
            retVal.Add(elementModel);
        }

        return retVal;
    }

    #endregion
}
