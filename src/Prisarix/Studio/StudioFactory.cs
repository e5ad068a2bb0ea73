/*
 * Creates the studio by giving the core provider a callback that stores the new instance in
 * Studio. Create then returns Studio.Instance, so unless the provider calls back during
 * InitializeStudio, Create returns an earlier instance or throws.
 */
using Prisarix.Common.Guard;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.Platform.Platform;


namespace Prisarix.Studio;

[Component]
public sealed class StudioFactory : IStudioFactory
{
    private readonly IStudioCoreProvider _studioCoreProvider;

    public StudioFactory(IStudioCoreProvider studioCoreProvider)
    {
        Guard.ThrowIf.Argument.IsNull(studioCoreProvider, nameof(studioCoreProvider));

        _studioCoreProvider = studioCoreProvider;
    }

    public IStudio Create()
    {
        _studioCoreProvider.InitializeStudio(OnInstanceCreation);
        
        return Studio.Instance;
    }

    private void OnInstanceCreation(IStudio? studio)
    {
        Guard.ThrowIf.Argument.IsNull(studio, nameof(studio));

        Studio.SetInstance(studio);
    }
}
