/*
 * Gives an electrical box its database properties from the starter of its feeder (Fider) rather
 * than from its own casing. DbId is read and written through Fider.Starter. The name, series, type
 * and nominal-current properties use the starter's database entry only when IsValidDbRef holds,
 * and otherwise defer to ElSingleBox. The graphic provider works the other way round and prefers
 * the casing. All of this reaches callers through base-class overrides.
 */
using System;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;
using System.ComponentModel;
using SystemUI = System.Drawing.Design;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica;

/// <summary>
/// A box whose database identity is the starter of its feeder, falling back to the casing.
/// </summary>
[UgoType(3068, Version = 15, Text = ElsLocalizationDictionary.Automat)]
public sealed class ElStarterBox : ElSingleBox
{
    /// <summary>
    /// Matches the Version given in the UgoType attribute on the class.
    /// </summary>
    public const int Version = 15;

    public ElStarterBox(IAcadNet net)
        : base(net)
    {
        // Label and Comment start with the same localized starter text.
        Label = ElsLocalizationDictionary.Starter.GetLocalizedString();
        Comment = ElsLocalizationDictionary.Starter.GetLocalizedString();
    }

    protected override IDbGraphicProvider DbGraphicProvider
    {
        get
        {
            // The casing graphic wins; the starter graphic is used only without a casing.
            var graphicProvider = base.DbGraphicProvider;
            if (graphicProvider != null)
            {
                return graphicProvider;
            }

            // Yields null when there is no feeder or no starter, so the box then has no graphic.
            return Fider?.Starter?.Db;
        }
    }

    [PropertyOrder(121),
    PropPageButton(Text = PlatformLocalizationDictionary.AutomatType,
    Icon = Images.Find, HandlerType = typeof(DbIdEditorButtonHandler)),
    Property(Text = PlatformLocalizationDictionary.AutomatType,
    Category = PlatformLocalizationDictionary.Common,
    ReadOnly = false)]
    [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(SystemUI.UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<AutomatBoxDbIdSelector>))]
    public override int DbId
    {
        get
        {
            var fider = Fider;
            // The null-conditional covers both a missing feeder and a missing starter.
            if (fider?.Starter == null)
            {
                // -1 stands for "no starter" here. For example, a box whose feeder has no starter
                // reports -1 even if its casing has a database id.
                return -1;
            }

            return fider.Starter.DbId;
        }
        // Writes are dropped without a feeder; with no starter yet, one is added with the given
        // id.
        set
        {
            var fider = Fider;
            if (fider == null)
            {
                return;
            }

            if (fider.Starter == null)
            {
                // After this call, the getter returns the new starter's id instead of -1.
                fider.AddStarter(value);
            }
            else
            {
                fider.Starter.DbId = value;
            }
        }
    }

    /// <summary>
    /// The starter name and data win over the casing when the starter refers to a valid database
    /// entry.
    /// </summary>
    protected override string DbName
    {
        get
        {
            var starter = Fider?.Starter;
            // A starter that exists but has no valid database reference falls through to the
            // casing name.
            if (starter != null && starter.IsValidDbRef())
            {
                return starter.Db.DbName;
            }

            return base.DbName;
        }
    }

    protected override string BoxFiderNameNcuOrDbName
    {
        get
        {
            var starter = Fider?.Starter;
            if (starter != null && starter.IsValidDbRef())
            {
                // Uses the same guard as DbName, so each starter-backed string switches together
                // when the reference becomes valid.
                return starter.Db.NameNcu_OR_DbName;
            }

            return base.BoxFiderNameNcuOrDbName;
        }
    }

    protected override string BoxFiderDbSeries
    {
        get
        {
            var starter = Fider?.Starter;
            if (starter != null && starter.IsValidDbRef())
            {
                return starter.Db.DbSeries;
            }

            return base.BoxFiderDbSeries;
        }
    }

    protected override string BoxFiderType
    {
        get
        {
            var starter = Fider?.Starter;
            if (starter != null && starter.IsValidDbRef())
            {
                // Reports the starter's DbName, so BoxFiderType and DbName return the same text
                // for a valid starter.
                return starter.Db.DbName;
            }

            return base.BoxFiderType;
        }
    }

    protected override string BoxFiderIn
    {
        get
        {
            var starter = Fider?.Starter;
            if (starter != null && starter.IsValidDbRef())
            {
                // The starter's nominal current is formatted as the box input value.
                return DoubleParser.ToString(starter.Db.DbNominalCur, null);
            }
            return base.BoxFiderIn;
        }
    }

    protected override IDbObject EmptyDbRef()
    {
        // The empty reference is the starter's rather than the casing's, which keeps it consistent
        // with DbId pointing at the starter.
        return DbElStarter.EmptyObjRef;
    }

    public override bool IsSafeDevice
    {
        get
        {
            // Fixed at false, whatever starter or casing is set.
            return false;
        }
    }

    public override Enum Image
    {
        get { return ElectricaImages.BoxWithControl; }
    }
}
