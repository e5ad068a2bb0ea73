namespace Prisarix.Platform.UI.AboutApplicationWindow;

using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Prisarix.Utils;

[Component]
public sealed class CopyrightService : ICopyrightService
{
  private const string DefaultCopyright = "© Copyright 2021 АО \"Пример\"";

  public string GetCopyright()
  {
    var appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    var appSettingsFile = OS.PathCombiner.Combine(appPath, "settings.data");
    if (!File.Exists(appSettingsFile))
    {
      return DefaultCopyright;
    }

    // A settings.data that is not well-formed XML makes XDocument.Load throw out of GetCopyright.
    var tmpDoc = XDocument.Load(appSettingsFile);
    var appSettings = tmpDoc.Root?.Element("Copyright")?.Value;

    // Text that is missing, empty or only whitespace also falls back to DefaultCopyright.
    if (!string.IsNullOrWhiteSpace(appSettings))
    {
      return appSettings;
    }

    return DefaultCopyright;
  }
}
