/*
 * Gives two entry points for case installation. One loads a fresh net, builds its group nets,
 * installs cases and returns the net. The other installs cases on a net the caller supplies, using
 * a new installer each time.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Utils;

namespace Prisarix.Electrica.Module.CaseInstaller
{
  [Component]
  public sealed class ElDbCaseInstallerService :
    IElDbCaseInstallerService
  {
    private readonly IElGroupBuilder _groupNetBuilderService;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IAcadNetFactory _netFactory;

    public ElDbCaseInstallerService(IElGroupBuilder groupNetBuilderService,
      IAcadDBSetter acadDBSetter, IAcadNetFactory netFactory)
    {
      Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
      Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
      Guard.ThrowIf.Argument.IsNull(groupNetBuilderService, nameof(groupNetBuilderService));
      _groupNetBuilderService = groupNetBuilderService;
      _acadDBSetter = acadDBSetter;
      _netFactory = netFactory;
    }

    public IAcadNet InstallCases()
    {
      IAcadNet ret = _netFactory.NewNet();
      ret.Load(false, null);
      // Group nets must exist first, because the installer skips every feeder whose FiderGroupNet
      // is null.
      _groupNetBuilderService.BuildNetGroups(ret);
      InstallCases(ret);
      return ret;
    }

    public void InstallCases(IAcadNet net)
    {
      // A new installer per call is required because it keeps per-run lists that are never
      // cleared.
      ElDbCaseInstaller caseInstaller =
        new ElDbCaseInstaller(_acadDBSetter);
      caseInstaller.InstallCases(net);
    }
  }
}
