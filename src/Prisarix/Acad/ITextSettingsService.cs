/*
 * Loads and saves a read-only list of text style settings records.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface ITextSettingsService
{
    IReadOnlyList<TextStyleSettingsRecord> LoadTextSettings();
    void SaveTextSettings(IReadOnlyList<TextStyleSettingsRecord> recList);
}
