/*
 * Factory whose CreateWebService call returns an IWebUpdateService.
 */
namespace Prisarix.Platform.UI.Updater;

public interface IWebUpdateServiceCreator
{
  IWebUpdateService CreateWebService();
}
