/*
 * Describes the geometry of one canal within a trace section view part and links it to its
 * database canal record. ApplyCalculatedFill copies the fill percent, cable count and used space
 * from a canal space, but only when that space reports a calculated fill. The generic subclass
 * exposes the database canal as its concrete type and makes shallow copies that differ only in
 * length.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.CanalObjects;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;

public abstract class ScsCanalGeomInfo : ScsCanalSegmentProperties,IRefToDb,IBuildingModelObjectSubId
{
    protected ScsCanalGeomInfo(SectionTraceViewPart sectionTraceViewPart,DbScsCanal dbCanal)
    {
        Guard.ThrowIf.Argument.IsNull(sectionTraceViewPart, nameof(sectionTraceViewPart));
        Guard.ThrowIf.Argument.IsNull(dbCanal, nameof(dbCanal));
        SectionTraceViewPart = sectionTraceViewPart;
        DBCanal = dbCanal;
    }

    public SectionTraceViewPart SectionTraceViewPart { get; }
    public DbScsCanal DBCanal { get; }
    /// <summary>
    /// EmptyDbRef and RefToDb both return the same DBCanal instance.
    /// </summary>
    public IDbObject EmptyDbRef => DBCanal;
    public IDbObject RefToDb => DBCanal;
    public Type Type => DBCanal.GetType();

    /// <summary>
    /// Id геометрии канала. Уникален в контексте сечения.
    /// Заполняется при создании виртуального сечения.
    /// </summary>
    public int SubId { get; set; }

    public void ApplyCalculatedFill(ScsCanalSpace canalSpace)
    {
        Guard.ThrowIf.Argument.IsNull(canalSpace, nameof(canalSpace));
        if (!canalSpace.HasCalculatedFill)
            return;

        Filling = canalSpace.FillPercent;
        CablesCount = canalSpace.CablesCount;
        CablesSquare = canalSpace.UsedSpace;
    }
}

[EvosProduct(typeof(DbCanalEvosProductPublisher<ScsCanalGeomInfo>))]
public sealed class ScsCanalGeomInfoT<T> : ScsCanalGeomInfo
    where T : DbScsCanal
{
    public ScsCanalGeomInfoT(SectionTraceViewPart sectionTraceViewPart, T dbCanal) : base(sectionTraceViewPart, dbCanal)
    {
    }

    /// <summary>
    /// The cast holds because the only constructor accepts a T and passes it on as the stored
    /// canal.
    /// </summary>
    public new T DBCanal => (T)base.DBCanal;

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the copy shares SectionTraceViewPart, DBCanal and
    /// the other references with the original. Only Length is set anew, rounded to three decimals,
    /// so 1.23456 becomes 1.235.
    /// </summary>
    public ScsCanalGeomInfoT<T> GetCopy(double length)
    {
        var item = (ScsCanalGeomInfoT<T>)MemberwiseClone();
        item.Length = Math.Round(length,3);
        return item;
    }
}
