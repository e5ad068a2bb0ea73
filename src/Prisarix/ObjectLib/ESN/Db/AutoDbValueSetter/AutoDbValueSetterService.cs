/*
 * Fills resistance fields on transformer, automat and knife-switch data objects from three
 * reference tables read from XML files in the DocData folder under the user data path. Initialize
 * must run first, because it builds the tables and registers them with the table view service, and
 * every Set method reads them. Each public Set method shows a checkbox dialog and stops on
 * anything but OK or when nothing is ticked. It then walks the objects under a wait cursor,
 * skipping those of another type. Transformers copy the first matching table row; automats and
 * knife switches interpolate linearly over nominal current.
 */
using Prisarix.CAE.Model.TableService;
using System;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Platform.FormExtension;
using Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter.AutoFieldFiller;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;
using Prisarix.Studio.Interpolation;
using Prisarix.Utils;
using System.Windows.Forms;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using static Prisarix.OS;
using Prisarix;
using Cursors = Prisarix.Utils.Cursors;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter;

[Component]
public sealed class AutoDbValueSetterService : CwComponent, IAutoDbValueSetterService
{
    /// <summary>
    /// Table fields stay null until InitTables runs, so calling a Set method before Initialize
    /// fails with a NullReferenceException when the table is enumerated.
    /// </summary>
    private CaeColumnInfoTable<DtTransformerResistances> _transformerResistances;
    private CaeColumnInfoTable<DtAutomatResistances> _automatResistances;
    private CaeColumnInfoTable<DtKnifeSwitchResistances> _knifeSwitchResistances;

    private readonly IApplicationUserDataPath _userDataPath;
    private readonly ICaeTableViewService _caeTableViewService;
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// All three dependencies are checked for null here, so the rest of the class uses them without
    /// checks.
    /// </summary>
    public AutoDbValueSetterService(IApplicationUserDataPath userDataPath, ICaeTableViewService caeTableViewService, IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(userDataPath, nameof(userDataPath));
        Guard.ThrowIf.Argument.IsNull(caeTableViewService, nameof(caeTableViewService));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

        _userDataPath = userDataPath;
        _caeTableViewService = caeTableViewService;
        _dialogStack = dialogStack;
    }

    public override void Initialize()
    {
        // Initialize is the only place the reference tables get created.
        InitTables(_userDataPath.UserDataPath);
    }

    /// <summary>
    /// Builds the three tables from DocData\&lt;name&gt;.xml under the given path, gives each a
    /// localized display name and an empty description, and adds each one to the table view service
    /// so it can also be shown there.
    /// </summary>
    private void InitTables(string path)
    {
        Guard.ThrowIf.Variable.IsNull(path, nameof(path));

        var dataTablePath = PathCombiner.Combine(path, @"DocData");

        _transformerResistances = new CaeColumnInfoTable<DtTransformerResistances>(PathCombiner.Combine(dataTablePath, @"DtTransformerResistances.xml"))
        {
            TableName = ElsLocalizationDictionary.СопротивленияТрансформаторов.GetLocalizedString(),
            Description = string.Empty
        };
        _caeTableViewService.AddTable(_transformerResistances);

        _automatResistances = new CaeColumnInfoTable<DtAutomatResistances>(PathCombiner.Combine(dataTablePath, @"DtAutomatResistances.xml"))
        {
            TableName = ElsLocalizationDictionary.СопротивленияАвтоматов.GetLocalizedString(),
            Description = string.Empty
        };
        _caeTableViewService.AddTable(_automatResistances);

        _knifeSwitchResistances = new CaeColumnInfoTable<DtKnifeSwitchResistances>(PathCombiner.Combine(dataTablePath, @"DtKnifeSwitchResistances.xml"))
        {
            TableName = ElsLocalizationDictionary.СопротивленияРубильников.GetLocalizedString(),
            Description = string.Empty
        };
        _caeTableViewService.AddTable(_knifeSwitchResistances);
    }

    public void SetValuesToTransformator(IEnumerable<IDataObject> objects)
    {
        // The flags are copied out so the dialog can be disposed before the objects are processed.
        bool setR0, setX0, setZ;

        using (var elTransformerAutoFillerForm = new ElTransformerFillerForm())
        {
            if (elTransformerAutoFillerForm.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
                return;

            setR0 = elTransformerAutoFillerForm.R0;
            setX0 = elTransformerAutoFillerForm.X0;
            setZ = elTransformerAutoFillerForm.Z;
        }

        // If all three boxes are cleared, the method ends here and writes nothing.
        if (!setR0 && !setX0 && !setZ) 
            return;

        using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
        {
            foreach (IDataObject dataObj in objects)
            {
                // The cast throws if an object does not implement IItemObject; objects that do but
                // wrap something other than a DbElTransformer are skipped.
                var etr = ((IItemObject) dataObj).Object as DbElTransformer;

                if (etr != null)
                {
                    SetTransformerResistanceFromTable(etr, dataObj, setR0, setX0, setZ);
                }
            }
        }
    }

    /// <summary>
    /// Takes the first row whose Power equals the transformer's DbPower within epsilon and whose
    /// Schema suits the winding scheme: DELTA needs "∆/Y-o", NOT_DELTA needs "Y/Y-o", and any other
    /// scheme accepts every schema. For a matching DELTA transformer the zero-sequence values are
    /// the transformer's own R1 and X1, not the row's R0 and X0. Example: a DELTA unit with R1 =
    /// 3.1 and X1 = 13.6 writes 3.1 and 13.6 as zero-sequence values plus the row's Zr.
    /// </summary>
    private void SetTransformerResistanceFromTable(DbElTransformer transformer, IDataObject dataObj, bool setR0, bool setX0, bool setZ)
    {
        double r0 = 0, x0 = 0, z = 0;

        foreach (var res in _transformerResistances.ValuesT)
        {
            if (transformer.DbPower.EqualsWithEpsilon(res.Power) &&
                (transformer.ConnectingScheme != WendingConnectingScheme.DELTA || res.Schema == "∆/Y-o") &&
                (transformer.ConnectingScheme != WendingConnectingScheme.NOT_DELTA || res.Schema == "Y/Y-o"))
            {
                if (transformer.ConnectingScheme == WendingConnectingScheme.DELTA)
                {
                    r0 = transformer.R1;
                    x0 = transformer.X1;
                }
                else
                {
                    r0 = res.R0;
                    x0 = res.X0;
                }

                z = res.Zr;

                break;
            }
        }

        // A zero r0 means no row matched, or the chosen source value was zero; in either case no
        // field is written. When r0 is non-zero, the direct-sequence fields are always set from R1
        // and X1, whatever the checkboxes say.
        if (!r0.EqualsWithEpsilon(0))
        {
            dataObj.DataType.DataFields["ActiveResistanceDirectSequence"].SetValue(dataObj, transformer.R1);
            dataObj.DataType.DataFields["ReactiveResistanceDirectSequence"].SetValue(dataObj, transformer.X1);
            if (setR0)
                dataObj.DataType.DataFields["ActiveResistanceNullSequence"].SetValue(dataObj, r0);
            if (setX0)
                dataObj.DataType.DataFields["ReactiveResistanceNullSequence"].SetValue(dataObj, x0);
            if (setZ)
                dataObj.DataType.DataFields["FullResistance"].SetValue(dataObj, z);
        }
    }

    public void SetValuesToAutomat(IEnumerable<IDataObject> objects)
    {
        // Unlike the transformer path, this dialog stays undisposed for the whole loop, because
        // its R and X checkbox states are read on each call.
        using (var elAutomatAutoFillerForm = new ElAutomatAutoFillerForm())
        {
            if (elAutomatAutoFillerForm.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
                return;

            if (!elAutomatAutoFillerForm.R && !elAutomatAutoFillerForm.X)
                return;

            Interpolation interpoliatorAutomatR, interpoliatorAutomatX;
            // Both interpolators are built once per call and shared by every automat in the batch.
            InitAutomatInterpolators(out interpoliatorAutomatR, out interpoliatorAutomatX);

            using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
            {
                foreach (IDataObject dataObj in objects)
                {
                    var automat = ((IItemObject) dataObj).Object as DbElAutomat;
                    if (automat != null)
                    {
                        SetAutomatResistanceFromTable(automat, dataObj,
                                                      elAutomatAutoFillerForm.R, elAutomatAutoFillerForm.X,
                                                      interpoliatorAutomatR, interpoliatorAutomatX);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses Inom as the x axis and R and X as the y values, taking the rows in table order. Each
    /// Initialize call gets its own array copy made by ToArray. Linear mode is set after
    /// Initialize.
    /// </summary>
    private void InitAutomatInterpolators(out Interpolation interpoliatorAutomatR, out Interpolation interpoliatorAutomatX)
    {
        interpoliatorAutomatR = new Interpolation();
        interpoliatorAutomatX = new Interpolation();

        var inomList = new List<double>();
        var rList = new List<double>();
        var xList = new List<double>();

        foreach (var res in _automatResistances.ValuesT)
        {
            inomList.Add(res.Inom);
            rList.Add(res.R);
            xList.Add(res.X);
        }

        interpoliatorAutomatR.Initialize(inomList.ToArray(), rList.ToArray());
        interpoliatorAutomatX.Initialize(inomList.ToArray(), xList.ToArray());

        interpoliatorAutomatR.Mode = InterpolationMode.Linear;
        interpoliatorAutomatX.Mode = InterpolationMode.Linear;
    }

    /// <summary>
    /// Same construction as the automat interpolators, with a single R curve over Inom.
    /// </summary>
    private Interpolation InitKnifeSwitchInterpolator()
    {
        var interpoliatorSwitchKnife = new Interpolation();

        var inomList = new List<double>();
        var rList = new List<double>();

        foreach (var res in _knifeSwitchResistances.ValuesT)
        {
            inomList.Add(res.Inom);
            rList.Add(res.R);
        }

        interpoliatorSwitchKnife.Initialize(inomList.ToArray(), rList.ToArray());
        interpoliatorSwitchKnife.Mode = InterpolationMode.Linear;

        return interpoliatorSwitchKnife;
    }

    /// <summary>
    /// Both curves are evaluated at the automat's NominalCur even if only one flag is set.
    /// Math.Round uses banker's rounding by default, so a value of 0.125 is stored as 0.12.
    /// </summary>
    private void SetAutomatResistanceFromTable(DbElAutomat automat, IDataObject dataObj, bool setR, bool setX, Interpolation interpoliatorAutomatR, Interpolation interpoliatorAutomatX)
    {
        var r = interpoliatorAutomatR.CalcValue(automat.NominalCur);
        var x = interpoliatorAutomatX.CalcValue(automat.NominalCur);

        if (setR)
            dataObj.DataType.DataFields["ActiveResistance"].SetValue(dataObj, Math.Round(r, 2));
        if (setX)
            dataObj.DataType.DataFields["InductiveResistance"].SetValue(dataObj, Math.Round(x, 2));
    }

    public void SetValuesToKnifeSwitch(IEnumerable<IDataObject> objects)
    {
        // Only the R checkbox counts here, so clearing it cancels the run.
        using (var elAutomatAutoFillerForm = new ElKnifeAutoFillerForm())
        {
            if (elAutomatAutoFillerForm.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
                return;

            if (!elAutomatAutoFillerForm.R)
                return;
        }

        Interpolation interpoliatorSwitchKnife = InitKnifeSwitchInterpolator();

        using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
        {
            foreach (IDataObject dataObj in objects)
            {
                var kns = ((IItemObject) dataObj).Object as DbElKnifeSwitchBase;
                if (kns != null)
                {
                    SetKnifeSwitchResistanceFromTable(kns, dataObj, interpoliatorSwitchKnife);
                }
            }
        }
    }

    /// <summary>
    /// ActiveResistance is written without any flag check, from DbNominalCur rounded to two
    /// decimals.
    /// </summary>
    private void SetKnifeSwitchResistanceFromTable(DbElKnifeSwitchBase ks, IDataObject dataObj, Interpolation interpoliatorSwitchKnife)
    {
        var r = 0.0;

        r = interpoliatorSwitchKnife.CalcValue(ks.DbNominalCur);

        dataObj.DataType.DataFields["ActiveResistance"].SetValue(dataObj, Math.Round(r, 2));
    }
}

#region Нестатические классы, моделирующие записи из таблицы

/// <summary>
/// One row of the transformer table. The lookup reads only Power, Schema, R0, X0 and Zr, and
/// ColumnNumber gives each value's column position.
/// </summary>
public sealed class DtTransformerResistances
{
    [ColumnInfo(Name = "Power", ColumnNumber = 0)]
    public double Power { get; set; }

    [ColumnInfo(Name = "Schema", ColumnNumber = 1)]
    public string Schema { get; set; }

    [ColumnInfo(Name = "PrimaryVoltage", ColumnNumber = 2)]
    public double PrimaryVoltage { get; set; }

    [ColumnInfo(Name = "R1", ColumnNumber = 3)]
    public double R1 { get; set; }

    [ColumnInfo(Name = "X1", ColumnNumber = 4)]
    public double X1 { get; set; }

    [ColumnInfo(Name = "R0", ColumnNumber = 5)]
    public double R0 { get; set; }

    [ColumnInfo(Name = "X0", ColumnNumber = 6)]
    public double X0 { get; set; }

    [ColumnInfo(Name = "Zr", ColumnNumber = 7)]
    public double Zr { get; set; }
}

/// <summary>
/// One row of the automat table: Inom is the interpolation axis, and R and X are the values read
/// off it.
/// </summary>
public sealed class DtAutomatResistances
{
    [ColumnInfo(Name = "Inom", ColumnNumber = 0)]
    public double Inom { get; set; }

    [ColumnInfo(Name = "R", ColumnNumber = 1)]
    public double R { get; set; }

    [ColumnInfo(Name = "X", ColumnNumber = 2)]
    public double X { get; set; }
}

/// <summary>
/// One row of the knife-switch table, with R interpolated over Inom.
/// </summary>
public sealed class DtKnifeSwitchResistances
{
    [ColumnInfo(Name = "Inom", ColumnNumber = 0)]
    public double Inom { get; set; }

    [ColumnInfo(Name = "R", ColumnNumber = 1)]
    public double R { get; set; }
}

#endregion Нестатические классы, моделирующие записи из таблицы
