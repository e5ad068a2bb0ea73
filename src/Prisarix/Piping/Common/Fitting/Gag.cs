/*
 * Models a pipe end cap as a fitting that links to the Gag record of a tube joint. It builds one
 * rotated 3D element for the building model and turns itself along its trace. BindToDb picks the
 * record from the joint's join method, and OnClassificationFailed reuses BindToDb with null to
 * clear the link.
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

/// <summary> Заглушка</summary>
[UgoType(6052, Text = PipingDBLocalizationDictionary.Заглушка, Version = Version)]
[NoteTable(Text = PipingDBLocalizationDictionary.Заглушка)]
public sealed class Gag : TbFittingBase, ITbObject, IStructureCompose, IFitDirectionToTraceObject, IAutoOrientedObject
{
    #region  Fields

    /// <summary>
    /// Passed to the UgoType attribute as its Version.
    /// </summary>
    public const int Version = 9;

    #endregion

    #region Constructors

    public Gag([NotNull] IAcadNet net) : base(net)
    {
        TitleName = PipingDBLocalizationDictionary.Заглушка.GetLocalizedString();
    }

    #endregion

    #region  Properties

    /// <summary>Тип арматуры</summary>
    [Property(Category = PlatformLocalizationDictionary.КонструктивОбозначение, Text = PipingCommonLocalizationDictionary.ТипАрматуры, ReadOnly = true, TypeConverter = typeof(FixtureTypeValuesConverter))]
    [PropertyOrder(190)]
    public string? FixtureType => TbFixtures.GetNameByType(Db?.GetType());

    [SpecField(Text = PlatformLocalizationDictionary.КонструктивОбозначение)]
    public DbGag? Db => DbRef as DbGag;

    #endregion

    #region  IAcadObject implementation

    /// <summary> Bond to Db </summary>
    public override Type UserDbIdType => typeof(DbGag);

    /// <summary> Image for object </summary>
    public override Enum Image => Images.Cork;

    #endregion

    #region  IStructureCompose members

    /// <summary>
    /// In structure composition a cap accepts added objects but cannot be removed or moved up or
    /// down.
    /// </summary>
    bool IStructureCompose.IsCanAddToObj => true;

    bool IStructureCompose.IsCanRemoveObj => false;

    bool IStructureCompose.IsCanUpObj => false;

    bool IStructureCompose.IsCanDownObj => false;

    #endregion

    #region  Binding to database

    /// <summary> Привязка к базе данных </summary>
    public bool BindToDb(IDbObject? dbObject)
    {
        // Anything other than a tube joint, including null, sets the link to -1 and still reports
        // success.
        if (dbObject is not DbTubeJoint dbTubeJoint)
        {
            DbId = -1;
            return true;
        }

        // A joint with no join method gets no cap record. Otherwise the joint's Gag record id is
        // used, or -1 when the joint has no Gag.
        if (dbTubeJoint.JoinMethod == JoinMethodType.None)
        {
            DbId = -1;
        }
        else
        {
            DbId = dbTubeJoint.Gag?.DbId ?? -1;
        }

        return true;
    }

    /// <summary>
    /// Null falls into BindToDb's first branch, so a failed classification leaves DbId at -1.
    /// </summary>
    public void OnClassificationFailed() => BindToDb(null);

    #endregion

    #region  Helper methods

    /// <summary> генерация элемента модели</summary>
    protected override List<IBuildingModelObject> GenerateModelObjects(IAcadObject origObject, AcadSystemLayer layer, Point3d pos, List<IViewPart> viewParts, IAcadNet acadNet)
    {
        List<IBuildingModelObject> retVal = new();

        WoUgoData ugoData = default;
        // When GetUgoData does not return ErrCode.Ok, the method returns an empty list and
        // produces no element.
        if (GetUgoData(out ugoData) == ErrCode.Ok)
        {
            GetAlphaBetaGammaAngles(out double alpha, out double beta, out double gamma);
            Matrix3D result = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);

            // The X and Z axes of the rotation built from the three angles are normalized and
            // given to the model. The center is the object's position on its trace, and
            // HasLocalTransformation is false.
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

    public void FitDirection(AcadTrace tbTrace, int cpInd)
    {
        Point3d dir = tbTrace.GetDirection(cpInd);
        // At connection point 0 the trace direction is reversed before rotating, so a direction of
        // (1,0,0) becomes (-1,0,0). Any other index uses the direction unchanged.
        if (cpInd == 0)
        {
            dir *= -1;
        }

        SetUgoRotation(dir);
    }

    #endregion
}
