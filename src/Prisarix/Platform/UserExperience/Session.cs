/*
 * Identifies one usage session by a fresh Guid and a local start time, both fixed at construction;
 * name and version are read on each access.
 */
using System;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Platform.UserExperience
{
  internal class Session
  {
    public Guid Guid { get; }
    public DateTime StartTime { get; } = DateTime.Now;

    public Session()
    {
      Guid = Guid.NewGuid();
    }

    public string AppName => CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName;
    public string ProductVersion => ApplicationInformation.ProductVersion;
  }
}
