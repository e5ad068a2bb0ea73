namespace Prisarix.Platform.UI.AboutApplicationWindow;

public interface ICopyrightService
{
  string GetCopyright();
}
