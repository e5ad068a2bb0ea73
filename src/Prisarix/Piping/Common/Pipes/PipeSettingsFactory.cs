/*
 * Hands out the PipeSettings registered in the container and resolves it again on each GetCurrent
 * call; the constructor rejects a null container.
 */
using Prisarix.Common.Guard;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes;

[Component]
public sealed class PipeSettingsFactory : IPipeSettingsFactory
{
  private readonly IContainer _container;
  
  public PipeSettingsFactory(IContainer container)
  {
    Guard.ThrowIf.Argument.IsNull(container, nameof(container));
    _container = container;
  }

  public PipeSettings GetCurrent()
  {
    return _container.ResolveNotNull<PipeSettings>();
  }
}
