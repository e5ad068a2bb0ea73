/*
 * Declares the stored field layout of the legacy paper data object, type 120 version 3, named
 * "PaperDoNames". Each UgoProperty is one persisted field. OldPaperDataManager reads paperId,
 * acadUnit, paperScale and paperNameDesc from it.
 */
using System;

namespace Prisarix.Acad.Objects.OldPaperData;

[Obsolete]
[UgoType(120, Name = "PaperDoNames", Version = 3)]
public sealed class PaperDoNames
{
    private const int Version = 3;

    [UgoProperty]
    public long paperId { get; set; }

    [UgoProperty]
    public long oldPaperId { get; set; }

    [UgoProperty]
    public double paperH { get; set; }

    [UgoProperty]
    public double paperW { get; set; }

    [UgoProperty]
    public int paperViewId { get; set; }

    /// <summary>
    /// Unit and scale start at 1, and both names start empty.
    /// </summary>
    [UgoProperty]
    public double acadUnit { get; set; } = 1;

    [UgoProperty]
    public double paperScale { get; set; } = 1;

    [UgoProperty]
    public string paperName { get; set; } = "";

    [UgoProperty]
    public string paperNameDesc { get; set; } = "";
}
