/*
 * Fills electrical properties of selected power wires from reference tables stored as XML files
 * under the user data folder. Initialize loads five tables and registers each with the table view
 * service. SetValuesToWire then shows a dialog whose check boxes pick which properties to write,
 * and calls the Set methods for each wire that qualifies. Each Set method scans one table for the
 * first row that matches the wire's conductor material, sections and, where relevant, voltage or
 * insulation, and writes the result into a named data field of the wire's data object. When no row
 * matches, the field is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Prisarix.CAE.Model.TableService;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;

[Component]
public sealed class AutoValueWireSetService : CwComponent, IAutoValueWireSetService
{
    private readonly ICaeTableViewService _caeTableViewService;
    private readonly IApplicationUserDataPath _userDataPath;
    private readonly IDialogStack _dialogStack;
    private readonly ICursor _cursor;
    /// <summary>
    /// Reference tables stay null until Initialize runs, and SetValuesToWire and the Set methods
    /// read them, so Initialize must come first.
    /// </summary>
    private CaeColumnInfoTable<DtIsolationThickness> _isolation;
    private CaeColumnInfoTable<DtLongLoadCurrent> _longLoadCurrent;
    private CaeColumnInfoTable<DtWireResistanceZ> _wireResistanceZ;
    private CaeColumnInfoTable<DtContactResistance> _contactResistance;
    private CaeColumnInfoTable<DtWireResistance> _wireResistance;

    /// <summary>
    /// All four dependencies are required; a null argument throws before any field is set.
    /// </summary>
    public AutoValueWireSetService( ICaeTableViewService caeTableViewService, IApplicationUserDataPath userDataPath, IDialogStack dialogStack, ICursor cursor )
    {
        Guard.ThrowIf.Argument.IsNull( caeTableViewService );
        Guard.ThrowIf.Argument.IsNull( userDataPath );
        Guard.ThrowIf.Argument.IsNull( cursor );
        Guard.ThrowIf.Argument.IsNull( dialogStack );

        _caeTableViewService = caeTableViewService;
        _userDataPath = userDataPath;
        _dialogStack = dialogStack;
        _cursor = cursor;
    }

    public override void Initialize()
    {
        InitTables( _userDataPath.UserDataPath );
    }

    private void InitTables( string path )
    {
        Guard.ThrowIf.Variable.IsNull( path );

        // Each table file sits in the DocData subfolder and is named after its row type, for
        // example DocData/DtWireResistance.xml.
        var dir = OS.PathCombiner.Combine( path, "DocData" );

        _isolation                        = new CaeColumnInfoTable<DtIsolationThickness>( OS.PathCombiner.Combine( dir, $"{nameof( DtIsolationThickness )}.xml" ) );
        // Three tables get localized display names, while the long-load-current and Z tables use
        // their row type names instead.
        _isolation.TableName              = WireCommonLocalizationDictionary.ТолщинаИзоляции.GetLocalizedString();
        _isolation.Description            = string.Empty;
        // The registered instance is the same one the lookups below read their rows from.
        _caeTableViewService.AddTable( _isolation );

        _longLoadCurrent                   = new CaeColumnInfoTable<DtLongLoadCurrent>( OS.PathCombiner.Combine( dir, $"{nameof( DtLongLoadCurrent )}.xml" ) );
        _longLoadCurrent.TableName         = nameof( DtLongLoadCurrent );
        _longLoadCurrent.Description       = string.Empty;
        _caeTableViewService.AddTable( _longLoadCurrent );

        _wireResistanceZ                   = new CaeColumnInfoTable<DtWireResistanceZ>( OS.PathCombiner.Combine( dir, $"{nameof( DtWireResistanceZ )}.xml" ) );
        _wireResistanceZ.TableName         = nameof( DtWireResistanceZ );
        _wireResistanceZ.Description       = string.Empty;
        _caeTableViewService.AddTable( _wireResistanceZ );

        _contactResistance                   = new CaeColumnInfoTable<DtContactResistance>( OS.PathCombiner.Combine( dir, $"{nameof( DtContactResistance )}.xml" ) );
        _contactResistance.TableName         = WireCommonLocalizationDictionary.СопротивлениеКонтактов.GetLocalizedString();
        _contactResistance.Description       = string.Empty;
        _caeTableViewService.AddTable( _contactResistance );

        _wireResistance                = new CaeColumnInfoTable<DtWireResistance>( OS.PathCombiner.Combine( dir, $"{nameof( DtWireResistance )}.xml" ) );
        _wireResistance.TableName      = WireCommonLocalizationDictionary.СопротивлениеПроводов.GetLocalizedString();
        _wireResistance.Description    = string.Empty;
        _caeTableViewService.AddTable( _wireResistance );
    }

    /// <summary>
    /// Only objects in the list are written to; entries that are not power wires, or that lack a
    /// conductor or insulation material, are skipped without notice.
    /// </summary>
    public void SetValuesToWire( List<IDataObject> objects )
    {
        using ( var form = new ElWireFillerForm() )
        {
            // Cancelling the dialog returns before any object is touched.
            if ( form.ShowDialogOnOwner( _dialogStack ) != DialogResult.OK )
            {
                return;
            }

            // The wait cursor is restored when the using block ends, even if a write throws.
            using ( _cursor.SetCursor( Prisarix.Utils.Cursors.WaitCursor ) )
            {
                foreach ( var item in objects )
                {
                    // Because of the null-conditional, a wire without a mark fails the category
                    // test and is skipped.
                    if ( item.Object is not ElWire wire || wire.WireMark?.WireCategory != DbWireCategory.POWER )
                    {
                        continue;
                    }

                    var mark = wire.WireMark;
                    // Every lookup dereferences both materials, so a wire missing either one is
                    // skipped here rather than failing later.
                    if ( mark.Material == null || mark.IsolationMaterial == null )
                    {
                        continue;
                    }

                    // This is always called, and the form's R1, X1, R0 and X0 flags decide inside
                    // it which of the four fields are written.
                    SetResistanses( wire, item, form );

                    if ( form.Z )
                    {
                        SetResistanceZ( wire, item );
                    }

                    if ( form.LongCur )
                    {
                        SetLongCurrent( wire, item );
                    }

                    if ( form.Contact )
                    {
                        SetContactResistance( wire, item );
                    }

                    if ( form.Isol )
                    {
                        SetIsolationThickness( wire, item );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Z comes from the first row whose material and Sm match the wire. Sz is compared with the PEN
    /// section when the wire has PEN conductors, otherwise with the phase section. For example,
    /// with phase 16, PEN 10 and one PEN conductor, the row needs Sm 16 and Sz 10.
    /// </summary>
    private void SetResistanceZ( ElWire wire, IDataObject dataObj )
    {
        var z = 0.0;
        foreach ( var value in _wireResistanceZ.ValuesT )
        {
            if ( value.Material != wire.WireMark.Material.CondMatName
                 || !value.Sm.EqualsWithEpsilon( wire.SectionalAreaL )
                 || ( wire.ConductorsNumberPEN <= 0
                     ? !value.Sz.EqualsWithEpsilon( wire.SectionalAreaL )
                     : !value.Sz.EqualsWithEpsilon( wire.SectionalAreaPEN ) ) )
            {
                continue;
            }

            z = value.Z;
            break;
        }

        // Zero stands for no match, so a matching row whose Z is zero also leaves the field as it
        // was.
        if ( !z.EqualsWithEpsilon( 0 ) )
        {
            dataObj.DataType.DataFields["FullSpecificResistance"].SetValue( dataObj, z );
        }
    }

    private void SetIsolationThickness( ElWire wire, IDataObject dataObj )
    {
        var thickness = 0.0;
        foreach ( var value in _isolation.ValuesT )
        {
            // A row must match voltage, phase section and insulation material name together.
            if ( !value.Voltage.EqualsWithEpsilon( wire.WireMark.Voltage ) || !value.Section.EqualsWithEpsilon( wire.SectionalAreaL ) || value.IsolationMaterial != wire.WireMark.IsolationMaterial.MaterialName )
            {
                continue;
            }

            thickness = value.Thickness;
            break;
        }

        if ( !thickness.EqualsWithEpsilon( 0 ) )
        {
            dataObj.DataType.DataFields["isolationThickness"].SetValue( dataObj, thickness );
        }
    }

    private void SetContactResistance( ElWire wire, IDataObject dataObj )
    {
        var resistance = 0.0;
        foreach ( var value in _contactResistance.ValuesT )
        {
            // Contact resistance depends only on phase section and conductor material.
            if ( !value.Section.EqualsWithEpsilon( wire.SectionalAreaL ) || value.Material != wire.WireMark.Material.CondMatName )
            {
                continue;
            }

            resistance = value.Resistance;
            break;
        }

        if ( !resistance.EqualsWithEpsilon( 0 ) )
        {
            dataObj.DataType.DataFields["ContactResistance"].SetValue( dataObj, resistance );
        }
    }

    private void SetLongCurrent( ElWire wire, IDataObject dataObj )
    {
        var current = 0.0;
        // The total conductor count picks the table column: one conductor uses the One columns,
        // and any other count uses the Two columns.
        var numbers = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
        // The insulation name is compared with strings from the localization dictionary, so it
        // matches only when the material name equals the text of the active localization.
        var isIv = wire.WireMark.IsolationMaterial.MaterialName == WireCommonLocalizationDictionary.ВулканизированныйПолиэтилен.GetLocalizedString()
                   || wire.WireMark.IsolationMaterial.MaterialName == WireCommonLocalizationDictionary.СшитыйПолиэтилен.GetLocalizedString();

        foreach ( var value in _longLoadCurrent.ValuesT )
        {
            if ( value.Material != wire.WireMark.Material.CondMatName || !value.S.EqualsWithEpsilon( wire.SectionalAreaL ) )
            {
                continue;
            }

            if ( numbers == 1 )
            {
                current = isIv ? value.OneIv : value.OneI;
                break;
            }

            current = isIv ? value.TwoIv : value.TwoI;

            // Five conductors scale the Two value down; for example, TwoI 100 gives 93.
            if ( numbers == 5 )
            {
                current *= 0.93;
            }

            break;
        }

        if ( current > 0 )
        {
            // The cast truncates, so 46.5 is written as 46; a zero or negative value, including no
            // match, writes nothing.
            dataObj.DataType.DataFields["longLoadCurrent"].SetValue( dataObj, ( int )current );
        }
    }

    private void SetResistanses( ElWire wire, IDataObject dataObj, ElWireFillerForm wireFiller )
    {
        var r  = 0.0;
        var x  = 0.0;
        var r0 = 0.0;
        var x0 = 0.0;

        // More than three conductors selects rows with IsOne true. For example, 3 phase plus 1 PEN
        // gives 4, so true, while 2 plus 1 gives false.
        var isOne = wire.ConductorsNumberL + wire.ConductorsNumberPEN > 3;
        foreach ( var value in _wireResistance.ValuesT )
        {
            // Section2 follows the same phase-or-PEN rule as the Z lookup.
            if ( value.Material != wire.WireMark.Material.CondMatName
                 || !value.Section1.EqualsWithEpsilon( wire.SectionalAreaL )
                 || ( wire.ConductorsNumberPEN <= 0
                     ? !value.Section2.EqualsWithEpsilon( wire.SectionalAreaL )
                     : !value.Section2.EqualsWithEpsilon( wire.SectionalAreaPEN ) ) || value.IsOne != isOne )
            {
                continue;
            }

            r  = value.R;
            x  = value.X;
            r0 = value.R0;
            x0 = value.X0;
            break;
        }

        // R alone gates all four writes, so when R is positive, X, R0 and X0 are written even if
        // they are zero.
        if ( r > 0 )
        {
            if ( wireFiller.R1 )
            {
                dataObj.DataType.DataFields["SpecificActiveResistanceDirectSeq"].SetValue( dataObj, r );
            }

            if ( wireFiller.X1 )
            {
                dataObj.DataType.DataFields["SpecificReactanceDirectSeq"].SetValue( dataObj, x );
            }

            if ( wireFiller.R0 )
            {
                dataObj.DataType.DataFields["SpecificActiveResistanceNullSeq"].SetValue( dataObj, r0 );
            }

            if ( wireFiller.X0 )
            {
                dataObj.DataType.DataFields["SpecificReactanceNullSeq"].SetValue( dataObj, x0 );
            }
        }
    }
}
