/*
 * Places a frame block at a corner of a sheet and fills the texts of its MAIN_STAMP. Put asks the
 * frame service for a frame built from the settings for the stamp's sheet number, optionally
 * replacing an existing block. Write then fills the stamp records chosen by Texts. If writing
 * fails or throws, the new frame is deleted, so the caller gets either a filled frame or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.CAE.Module;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Формуляры листов схемы автоматизации
/// </summary>
[Component]
public sealed class AutomationSchemeFrames : ISchemeFrames
{
    private const string SheetRecord = "<Sheet>";
    private const string SheetsRecord = "<Sheets>";
    private const string DocumentRecord = "<Document_Name>";

    private readonly IFrameService _frames;
    private readonly IAutomationSchemeSettings _settings;

    /// <summary>
    /// Формуляры листов схемы автоматизации
    /// </summary>
    /// <param name="frames">Сервис работы с форматом чертежа</param>
    /// <param name="settings">Настройки схемы автоматизации</param>
    public AutomationSchemeFrames(
        IFrameService frames,
        IAutomationSchemeSettings settings
    )
    {
        Guard.ThrowIf.Argument.IsNull(frames);
        Guard.ThrowIf.Argument.IsNull(settings);

        _frames = frames;
        _settings = settings;
    }

    public Acad.Objects.AcadBlockObject Put(
        IAcadNet net,
        Point3d corner,
        SheetStamp stamp,
        Acad.Objects.AcadBlockObject replaced
    )
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(stamp);

        var формуляр = _frames.PutFrame(
            net,
            _settings.Frame.SettingsOf(stamp.Number),
            corner,
            replaced
        );
        // No frame from the service means nothing was placed and nothing needs deleting.
        if (формуляр is null)
        {
            return null;
        }
        bool записаны;
        // On an exception the new frame is deleted before rethrowing, so no half-filled frame is
        // left on the sheet.
        try
        {
            записаны = Write(формуляр, stamp);
        }
        catch
        {
            ((AcadObject)формуляр).Delete();
            throw;
        }
        if (записаны)
        {
            return формуляр;
        }
        ((AcadObject)формуляр).Delete();
        return null;
    }

    /// <summary>
    /// When the block has no MAIN_STAMP texts, nothing is written and the call counts as success.
    /// Only records that exist in the block are written. The document name is written only when it
    /// is blank, so existing text there is kept. The first failed set stops the loop and returns
    /// false.
    /// </summary>
    static bool Write(AcadBlockObject frame, SheetStamp stamp)
    {
        var records = frame.GetBlockDataTexts("MAIN_STAMP");
        if (records is null)
        {
            return true;
        }
        foreach (var (record, text) in Texts(stamp).Where(
            each => records.Contains(each.Key) && (each.Key != DocumentRecord || IsBlank(frame, each.Key))
        ))
        {
            if (!frame.SetBlockDataText("MAIN_STAMP", record, text))
            {
                return false;
            }
        }
        return true;
    }

    static bool IsBlank(AcadBlockObject frame, string record) =>
        String.IsNullOrWhiteSpace(frame.GetBlockDataText("MAIN_STAMP", record));

    static Dictionary<string, string> Texts(SheetStamp stamp)
    {
        // The sheet number is left empty for a single-sheet scheme. For example, Count 3 and
        // Number 1 write "1", "3" and the document name, while Number 2 writes only "2".
        var число = stamp.Count > 1 ? stamp.Number.ToString(CultureInfo.InvariantCulture) : String.Empty;
        return stamp.Number == 1
            ? new Dictionary<string, string>
            {
                [SheetRecord] = число,
                [SheetsRecord] = stamp.Count.ToString(CultureInfo.InvariantCulture),
                [DocumentRecord] = stamp.Document
            }
            : new Dictionary<string, string>
            {
                [SheetRecord] = число
            };
    }
}
