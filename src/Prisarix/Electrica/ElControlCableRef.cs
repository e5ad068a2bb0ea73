/*
 * Presents a database wire record as a specification row, finding the record through DbId. The row
 * exposes the record, a safety coefficient, the computed count and that count rounded to the unit
 * the user chose. MeasureUnit is static, so changing it changes the count reported by every row. A
 * row has no child rows and always reports itself as included in the specification.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Electrica
{
  /// <summary>
  /// Registers the class as a specification table; the fields marked SpecField become its columns.
  /// </summary>
  [SpecTable(Text = WireCommonLocalizationDictionary.cable565, Category = WireCommonLocalizationDictionary.Stub96)]
  public class ElControlCableRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
  {
    [SpecField(Text = PlatformLocalizationDictionary.CardIndexTitle)]
    public ElWire Db => DbRef as ElWire;

    /// <summary>
    /// An empty wire object stands in when no record is resolved, and it also supplies DbIdType.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
      return ElWire.EmptyObjRef;
    }

    public int DbId { get; set; }

    public Type DbIdType => EmptyDbRef().GetType();

    protected override int GetDbId()
    {
      return DbId;
    }

    [SpecField(Text = CaeProjectLocalizationDictionary.WallConcreteCoefTitle)]
    public double SafeCoef
    {
      get
      {
        // The service value is a percentage: a negative value means no margin (1), and 15 gives
        // 1.15.
        var cableSafeCoef = ElGroupCable.CableInfoService.GetCableSafeCoefToSpec();
        if (cableSafeCoef < 0)
        {
          cableSafeCoef = 1;
        }
        else
        {
          cableSafeCoef = 1 + cableSafeCoef / 100;
        }

        return cableSafeCoef;
      }
    }

    [SpecField(Text = PlatformLocalizationDictionary.CalcResultFrac)]
    public double SpecCount
    {
      get;
      set;
    }
    
    /// <summary>
    /// Ед.измерения каблеля
    /// </summary>
    public static SCS.CableMeasureUnit MeasureUnit { get; set; }
    
    [SpecField(Text = WireCommonLocalizationDictionary.cable572)]
    public double SpecCountByUserSelect
    {
      get
      {
        // METRE reports the raw count. COIL rounds up to whole boxes, so 230 with 100 per box
        // gives 300. A box size of 0 or less falls back to the raw count, and any other unit
        // throws.
        switch (MeasureUnit)
        {
          case SCS.CableMeasureUnit.METRE:
            return SpecCount;
          case SCS.CableMeasureUnit.COIL:
            if (Db.CountPerBox <= 0)
              return SpecCount;
            return System.Math.Ceiling(SpecCount / Db.CountPerBox) * Db.CountPerBox;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }
    
    [SpecField(Text = WireCommonLocalizationDictionary.Stub293)]
    public string SpecCountMeasure => DataBaseLocalizationDictionary.LengthMeasureM.GetLocalizedString();
    
    /// <summary>
    /// Returns a new empty list on every call.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
      return new List<IDbSpecificationObject>();
    }
    public bool IsSpec
    {
      // The setter ignores its value, so the row is always in the specification.
      get => true;
      set { }
    }
  }
}
