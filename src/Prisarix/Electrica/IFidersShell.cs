/*
 * Models a shell that holds fiders and acts as a port master, a slave and a savable Acad object.
 * It exposes a label, input, output and full fider lists, and filling ports. It also reports the
 * up-wire delta U for an input fider and the upper system R, and renumbers its groups under a
 * prefix.
 */
namespace Prisarix.Electrica;

using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using ObjectLib.WireCommon.CaeFider.Model;
using Reports.ShellReport;
using Studio.DocCore;

public interface IFidersShell : ICaeShell, IPortMaster, IPortMasterSlave, IPortArchitecture, IAcadObject, ISaveObject
{
    /// <summary>
    /// Label and ShellDbName carry ElShellReportField attributes with localized texts.
    /// </summary>
    [ElShellReportField(Text = PlatformLocalizationDictionary.Label)]
    string Label
    {
        get;
        set;
    }

    [ElShellReportField(Text = PlatformLocalizationDictionary.DbName)]
    string ShellDbName
    {
        get;
    }

    bool IsMainShell
    {
        get;
    }

    bool IsSubBoard
    {
        get;
    }

    void RenumberGroups(string prefix);

    List<IPort> ShellFilling
    {
        get;
    }

    List<ICaeFider> InputFiders
    {
        get;
    }

    List<ICaeFider> AllFiders
    {
        get;
    }

    /// <summary>
    /// OutFiders is tagged as a note field.
    /// </summary>
    [NoteField(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.OutputFiders)]
    List<ICaeFider> OutFiders
    {
        get;
    }

    double GetUpWireDeltaU(ICaeFider inFider);

    UpperSystemRResult GetUpperSystemR();
}
