/*
 * Update check by application, product version and user, either synchronously returning a string
 * or through CheckUpdatesAsync with its CheckUpdatesCompleted event.
 */
namespace Prisarix.Platform.UI.Updater;

public interface IWebUpdateService
{
  event CheckUpdatesCompletedEventHandler CheckUpdatesCompleted;

  string CheckUpdates(string application, string productVersion, string user);

  void CheckUpdatesAsync(string application, string productVersion, string user);
}
