/*
 * Represents a frequency transformer on a feeder, taking its catalogue id, graphic and type name
 * from the feeder's FrequenceTransformer object and falling back to the base box when there is
 * none. Assigning DbId creates that transformer on the feeder if it is missing, and otherwise
 * re-points the existing one. The box also holds an optional extra cable length, kept privately as
 * a double where -1 means "not set" and exposed to the property grid as a nullable value.
 */
#region

using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.UI;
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

[UgoType(3079, Version = 16, Text = ElsLocalizationDictionary.LlFrequenceTransformerBox)]
public sealed class ElFrequenceTransformerBox : ElSingleBox, IAdditionalCableObject
{
    public const int Version = 16;


    public ElFrequenceTransformerBox(IAcadNet net) : base(net)
    {
        Label = ElsLocalizationDictionary.LlFrequenceTransformer.GetLocalizedString();
        Comment = ElsLocalizationDictionary.LlFrequenceTransformer.GetLocalizedString();
    }


    /// <summary>
    /// The base provider wins; otherwise the transformer's Db is used, which is null when there is
    /// no feeder or no transformer.
    /// </summary>
    protected override Graphic.Interfaces.IDbGraphicProvider DbGraphicProvider =>
        base.DbGraphicProvider ?? Fider?.FrequenceTransformer?.Db;


    /// <summary>
    /// -1 marks "no extra length", and DefValue matches the initializer so both agree on the
    /// default.
    /// </summary>
    [UgoProperty(DefValue = -1d)]
    private double AdditionalCableLen
    {
        get;
        set;
    } = -1;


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
            // Reads -1 both when the box has no feeder and when the feeder has no transformer.
            return fider?.FrequenceTransformer == null ? -1 : fider.FrequenceTransformer.DbId;
        }
        set
        {
            ElFider fider = Fider;
            // Without a feeder there is nowhere to store the id, so the assignment is silently
            // dropped.
            if (fider is null)
            {
                return;
            }

            if (fider.FrequenceTransformer == null)
            {
                // The first assignment creates the transformer from the id; later ones only change
                // its DbId.
                fider.AddFrequenceTransformer(value);
            }
            else
            {
                fider.FrequenceTransformer.DbId = value;
            }
        }
    }


    protected override string BoxFiderType
    {
        get
        {
            ElFrequenceTransformer fl = Fider?.FrequenceTransformer;
            // The catalogue name is used only for a valid db reference; a transformer with an
            // invalid reference shows the base type.
            return fl is not null && fl.IsValidDbRef() ? fl.Db.DbName : base.BoxFiderType;
        }
    }


    [Property(Text = ElsLocalizationDictionary.LlAdditionalCableLength,
        Category = PlatformLocalizationDictionary.CableCategory,
        HasResetMenuItem = true,
        TypeConverter = typeof(AddLengthConverter)
    )]
    public double? AdditionalCableLength
    {
        // Any negative stored value reads as null; for example, stored -1 gives null and stored
        // 2.5 gives 2.5.
        get => AdditionalCableLen >= 0 ? AdditionalCableLen : null;
        set
        {
            // A null value, such as from the reset menu item, stores the -1 sentinel.
            if (!value.HasValue)
            {
                AdditionalCableLen = -1;
            }
            else if (!(value.Value < 0))
            {
                // Zero and positive values are stored, while a negative input is ignored and the
                // previous length is kept; NaN passes this test but reads back as null.
                AdditionalCableLen = value.Value;
            }
        }
    }


    /// <summary>
    /// Supplies the empty transformer reference that the base box uses when no real one applies.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
        return DbElFrequenceTransformer.EmptyObjRef;
    }


    public override Enum Image => ElectricaImages.FreqTransformer;
}
