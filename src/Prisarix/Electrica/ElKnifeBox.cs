/*
 * Represents a knife switch on a feeder, taking its catalogue id, graphic, type name and nominal
 * current from the feeder's KnifeSwitch object, with base-box values as the fallback. Assigning
 * DbId creates the switch on the feeder if it is absent and otherwise re-points the existing one.
 * The box reports itself as not a safety device.
 */
#region

using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using System.ComponentModel;
using System.Drawing.Design;


#endregion

namespace Prisarix.Electrica;

[UgoType(3069, Version = 15, Text = ElsLocalizationDictionary.LlKnifeBox)]
public sealed class ElKnifeBox : ElSingleBox
{
    public const int Version = 15;


    public ElKnifeBox(IAcadNet net) : base(net)
    {
        Label = ElsLocalizationDictionary.LlKnifeSwitch.GetLocalizedString();
        Comment = ElsLocalizationDictionary.LlKnifeSwitch.GetLocalizedString();
    }


    protected override Graphic.Interfaces.IDbGraphicProvider DbGraphicProvider =>
        base.DbGraphicProvider ?? Fider?.KnifeSwitch?.Db;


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
            // Reads -1 when there is no feeder or the feeder has no knife switch.
            return fider?.KnifeSwitch == null ? -1 : fider.KnifeSwitch.DbId;
        }
        set
        {
            var fider = Fider;
            // Without a feeder the new id cannot be stored and is dropped.
            if (fider is null)
            {
                return;
            }

            if (fider.KnifeSwitch == null)
            {
                // Creates the switch from the id; after that, assignments only update its DbId.
                fider.AddKnifeSwitch(value);
            }
            else
            {
                fider.KnifeSwitch.DbId = value;
            }
        }
    }


    protected override string BoxFiderType
    {
        get
        {
            ElKnifeSwitch kn = Fider?.KnifeSwitch;
            // The db name is shown only when the switch has a valid db reference; otherwise the
            // base type is used.
            return kn is not null && kn.IsValidDbRef() ? kn.Db.DbName : base.BoxFiderType;
        }
    }


    protected override string BoxFiderIn
    {
        get
        {
            ElKnifeSwitch kn = Fider?.KnifeSwitch;
            // The cast to DbElKnifeSwitchBase is needed to read DbNominalCur, which is formatted
            // as text via DoubleParser.
            return kn is not null && kn.IsValidDbRef()
                ? DoubleParser.ToString(((DbElKnifeSwitchBase) kn.Db).DbNominalCur, null)
                : base.BoxFiderIn;
        }
    }


    protected override IDbObject EmptyDbRef()
    {
        // The empty knife-switch reference for the base box to fall back on.
        return DbElKnifeSwitch.EmptyObjRef;
    }


    /// <summary>
    /// Reports false, so code that checks IsSafeDevice does not treat this box as a safety device.
    /// </summary>
    public override bool IsSafeDevice => false;


    public override Enum Image => ElectricaImages.Knife;
}
