using System;
using Prisarix.Utils;

namespace Prisarix.Platform.UI.Updater;

/// <summary>
/// Creates the client of the update server. The server's generated client (and so its address) is not among the
/// parts, so no client can be made: <see cref="CreateWebService"/> throws, which the update checker shows as its
/// update error (a manual check) or ignores (an automatic one).
/// </summary>
[Component]
internal sealed class WebUpdateServiceCreator : IWebUpdateServiceCreator
{
  public IWebUpdateService CreateWebService()
  {
    throw new InvalidOperationException("The update server's client is not part of this build.");
  }
}
