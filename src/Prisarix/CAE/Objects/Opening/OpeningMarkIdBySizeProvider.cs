/*
 * Maps a database opening to the "SMALL" or "LARGE" mark variant id. The choice compares the
 * opening's size against the abbreviated-marking size limit from the cross-product settings.
 */
using Prisarix.Acad.Settings;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Opening;

[Component]
public sealed class OpeningMarkIdBySizeProvider : IOpeningMarkIdProvider
{
    private readonly ICrossProductSettingsService _crossProductSettingsService;

    public const string SmallVariantId = "SMALL";
    public const string LargeVariantId = "LARGE";

    public OpeningMarkIdBySizeProvider(ICrossProductSettingsService crossProductSettingsService)
    {
        Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));
        _crossProductSettingsService = crossProductSettingsService;
    }

    public string GetMarkVariantId(DbOpening opening)
    {
        Guard.ThrowIf.Argument.IsNull(opening, nameof(opening));
        
        double limit = _crossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking;
        // Any opening that IsLarge does not report as large at the current limit counts as small.
        bool isSmall = opening.IsLarge(limit) is false;

        return isSmall 
            ? SmallVariantId
            : LargeVariantId;
    }
}
