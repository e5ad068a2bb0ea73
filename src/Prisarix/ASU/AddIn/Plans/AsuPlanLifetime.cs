/*
 * Ties the automation add-in's layers, plan commands, spatial product and project cables to
 * application lifecycle events. Layers are installed on start and plan commands are refreshed when
 * a project opens. When a project is closing, the product is closed before the cables are
 * forgotten.
 */
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans
{
  [Component]
  public sealed class AsuPlanLifetime: IAsuPlanLifetime
  {
    readonly IAsuSpatialProduct _product;
    readonly IPlanCommands _commands;
    readonly Cables.IAsuProjectCables _cables;
    readonly IAsuLayers _layers;

    public AsuPlanLifetime(IAsuSpatialProduct product, IPlanCommands commands, Cables.IAsuProjectCables cables, IAsuLayers layers)
    {
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
      Guard.ThrowIf.Argument.IsNull(cables, nameof(cables));
      Guard.ThrowIf.Argument.IsNull(layers, nameof(layers));

      _product = product;
      _commands = commands;
      _cables = cables;
      _layers = layers;
    }

    public void Started()
    {
      // Layers are installed at start-up, before any project opens.
      _layers.Install();
    }

    public void ProjectOpened()
    {
      _commands.Refresh();
    }

    public void ProjectClosing()
    {
      // The product is closed first, then the cables are forgotten.
      _product.Close();
      _cables.Forget();
    }
  }
}
