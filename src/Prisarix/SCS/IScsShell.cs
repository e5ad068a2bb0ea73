/*
 * Describes a shell as an IAcadObject with a multi-letter code, a number, an index and a read-only
 * label.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="IScsShell" />
/// </summary>
public interface IScsShell: IAcadObject
{
    #region Props...

    /// <summary>
    /// Markable ties these two members to localization keys; ShellIndex and Label carry no such
    /// attribute.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.MultiLetterCode)]
    string MultiLetterCode { get; set; }

    [Markable(WireCommonLocalizationDictionary.shellNumberMark)]
    String ShellNumber { get; set; }
    int ShellIndex { get; set; }
    string Label { get; }

    #endregion Props...
}
