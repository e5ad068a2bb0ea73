/*
 * Shows a modal grooming window for the current drawing. ShowWizard loads a new net from the
 * factory and builds a grooming root from its trace segments. It passes that root and the project
 * grooming Settings, held by the ProjectSettingsService base, to ScsGroomingForm, which it opens
 * over the dialog stack. The interface's LoadSettings goes through the same base loader that fills
 * those Settings.
 */
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Platform.FormExtension;
using Prisarix.Piping.Common.Module;
using Prisarix.SCS;
using Prisarix.SCS.CableGrooming;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming;

/// <summary>
/// This class represents the SCS cable grooming service.
/// </summary>
    [Component]
    public sealed class ScsCableGroomingService : ProjectSettingsService<ElGroomingSettings>, IScsCableGroomingService
{
    private readonly IDialogStack _dialogStack;
    private readonly IAcadNetFactory _netFactory;

    /// <summary>
    /// Initializes a new instance of the SCS cable grooming service.
    /// </summary>
    public ScsCableGroomingService(IDirectories directories, IDialogStack dialogStack, IAcadNetFactory netFactory) :
        base(directories)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

        _dialogStack = dialogStack;
        _netFactory = netFactory;
    }

    /// <summary>
    /// Show grooming property window
    /// </summary>
    public void ShowWizard()
    {
        var net = _netFactory.NewNet();
        net.Load(false, null);
        using var dlg = new ScsGroomingForm();
        dlg.SetSegments(GetSegments(net));
        dlg.SetGroomingSettings(Settings);
        dlg.ShowDialogOnOwner(_dialogStack);
    }

    /// <summary>
    /// Get grooming root
    /// </summary>
    /// <param name="net">AutoCAD automation interface</param>
    /// <returns>Grooming root item</returns>
    private GroomingRootItem GetSegments(IAcadNet net)
    {
        var res = new GroomingRootItem();
        // Goes through every node of the loaded net. A node is skipped if it is not a trace
        // segment or if its real trace has no ScsCanal child. A null RealTrace counts as having no
        // canal.
        foreach (var node in net.Nodes)
        {
            if (node is not ITraceSegment traceSegment)
            {
                continue;
            }

            var canal = traceSegment.RealTrace?.GetChild<ScsCanal>();
            if (canal is null)
            {
                continue;
            }

            // Only box, pipe and tray canals qualify, and each also needs a non-empty database
            // reference. Any other canal type falls through the switch and adds nothing.
            switch (canal.CanalType)
            {
                case ScsCanalTypeEnum.BOX:
                case ScsCanalTypeEnum.PIPE:
                case ScsCanalTypeEnum.TRAY:
                    if (!canal.IsEmptyDbRef())
                    {
                        var gSegment = new GroomingSegmentItem(traceSegment);
                        res.Add(gSegment);
                    }

                    break;
            }
        }

        return res;
    }

    #region IScsCableGroomingService

    /// <summary>
    /// This explicit interface member passes straight to the base class loader, which fills the
    /// Settings that ShowWizard hands to the form.
    /// </summary>
    void IScsCableGroomingService.LoadSettings(string projectPath, string fileName)
    {
        base.LoadSettings(projectPath, fileName);
    }

    #endregion
}
