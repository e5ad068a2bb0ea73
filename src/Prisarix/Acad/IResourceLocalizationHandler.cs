/*
 * Maps a string to its localized form through a single Localize call.
 */
namespace Prisarix.Acad;

public interface IResourceLocalizationHandler
{
    string Localize(string str);
}
