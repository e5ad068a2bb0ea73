/*
 * Represents a protective fuse on a feeder, taking its catalogue id, graphic, type name and
 * nominal current from the feeder's SafeFuse object, with base-box values as the fallback.
 * Assigning DbId creates the fuse on the feeder when it is missing and otherwise changes the
 * existing fuse's id.
 */
#region

using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System.Drawing;
using System.Drawing.Design;
using System;
using System.ComponentModel;
using Prisarix.Data.UI;


#endregion

namespace Prisarix.Electrica;

[UgoType(3067, Version = 15, Text = ElsLocalizationDictionary.LlSafeDeviceBox)]
public sealed class ElSafeDeviceBox : ElSingleBox
{
    public const int Version = 15;


    public ElSafeDeviceBox(IAcadNet net) : base(net)
    {
        Label = ElsLocalizationDictionary.LlSafeDevice.GetLocalizedString();
        Comment = ElsLocalizationDictionary.LlSafeDevice.GetLocalizedString();
    }


    protected override Graphic.Interfaces.IDbGraphicProvider DbGraphicProvider =>
        base.DbGraphicProvider ?? Fider?.SafeFuse?.Db;


    [PropertyOrder(121)]
    [Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.CloneableFilterName,
        ReadOnly = false)]
    [PropPageButton(Text = PlatformLocalizationDictionary.DbId,
        HandlerType = typeof(DbIdEditorButtonHandler),
        Icon = Images.Dictionary
    )]
    [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<AutomatBoxDbIdSelector>))]
    public override int DbId
    {
        get
        {
            var fider = Fider;
            // Reads -1 when there is no feeder or the feeder has no fuse.
            return fider?.SafeFuse == null ? -1 : fider.SafeFuse.DbId;
        }
        set
        {
            var fider = Fider;
            // With no feeder the assignment has no target and is ignored.
            if (fider is null)
            {
                return;
            }

            if (fider.SafeFuse == null)
            {
                // The first id creates the fuse; later ids overwrite the DbId of that same fuse.
                fider.AddSafeFuse(value);
            }
            else
            {
                fider.SafeFuse.DbId = value;
            }
        }
    }


    protected override string BoxFiderType
    {
        get
        {
            ElSafeDevice sd = Fider?.SafeFuse;
            // Uses the fuse's db name only for a valid db reference, and otherwise the base type.
            return sd is not null && sd.IsValidDbRef() ? sd.Db.DbName : base.BoxFiderType;
        }
    }


    protected override string BoxFiderIn
    {
        get
        {
            ElSafeDevice sd = Fider?.SafeFuse;
            // Reads NominalCur directly from Db and formats it as text; an invalid reference falls
            // back to the base value.
            return sd is not null && sd.IsValidDbRef() ? DoubleParser.ToString(sd.Db.NominalCur, null) : base.BoxFiderIn;
        }
    }


    protected override IDbObject EmptyDbRef()
    {
        // The empty fuse reference the base box falls back to.
        return DbElSafeDevice.EmptyObjRef;
    }


    public override Enum Image => ElectricaImages.SafeFuse;
}
