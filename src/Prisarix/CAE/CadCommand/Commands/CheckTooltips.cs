/*
 * Walks every object the bank collection reports for the current paper, opens each one through a
 * freshly loaded net, and asks it for its tooltip. At the end it writes the number of objects
 * processed to the CAD console.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.CadCommand.Commands
{
  [CadCommand]
  public sealed class CheckTooltips : ICadCommand
  {
    private readonly IAcadNetFactory _acadNetFactory;
    private readonly IWoBankCollection _bankCollectionService;
    private readonly IAcadArxService _arxService;

    public CheckTooltips(
      IAcadNetFactory acadNetFactory, 
      IWoBankCollection bankCollectionService, 
      IAcadArxService arxService) {
      Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
      Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
      Guard.ThrowIf.Argument.IsNull(arxService, nameof(arxService));

      _acadNetFactory = acadNetFactory;
      _bankCollectionService = bankCollectionService;
      _arxService = arxService;
    }

    #region ICadCommand

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_CHECK_TOOLTIPS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadModule;

    public void Invoke() {
      // загрузка сети
      var net = _acadNetFactory.NewNet();

      // Loading comes first because every object below is opened through this net.
      net.Load(null);

      var count = 0;

      _bankCollectionService.GetCurrentPaperObjects(out var objects);

      foreach(var gid in objects) {
        var obj = net.OpenObject(gid);

        // Ids that do not open are skipped and not counted, so the printed number can be lower
        // than the number of ids.
        if(obj is null) {
          continue;
        }

        // The returned tooltip is discarded; only the count of objects that reach this call is
        // reported.
        obj.GetObjectTooltip(0);
        count++;
      }

      _arxService.acadConsoleWrite($"Проверка тултипов завершена: [Число объектов {count}]");
    }

    #endregion
  }
}
