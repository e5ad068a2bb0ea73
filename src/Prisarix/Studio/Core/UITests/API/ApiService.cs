/*
 * A component whose Start call hands off to the global API's Start method.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Studio.UITests.API;

namespace Prisarix.Studio.Core.UITests.API;

[Component]
public class ApiService : IApiService
{
    public void Start()
    {
        global::Prisarix.API.Api.Start();
    }
}
