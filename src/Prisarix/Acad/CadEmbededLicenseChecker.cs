/*
 * Reports the license state. In demonstration mode the protection check is skipped; otherwise the
 * protection service is queried at most once per period, and AccessLost is returned while the last
 * result was false.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Licensing.DemonstrationCheck;
using System;

namespace Prisarix.Acad;

internal sealed class CadEmbededLicenseChecker : ILicenseChecker
{
    public CadEmbededLicenseChecker(
        ICwProtectionManager protectionService, 
        IDemonstrationChecker demonstrationChecker)
    {
        ThrowIf.Argument.IsNull(protectionService, nameof(protectionService));
        ThrowIf.Argument.IsNull(demonstrationChecker, nameof(demonstrationChecker));
        _protectionService = protectionService;
        _demonstrationChecker = demonstrationChecker;
    }

    public LicenseValue Check()
    {
        // Demonstration mode returns Ok without querying the service or touching the cached
        // result.
        if (_demonstrationChecker.IsForDemonstration)
        {
            return LicenseValue.Ok;
        }
        // On the first call _lcmCallTime is 0, so the difference is large and the service is
        // queried. For example, if the query ran at second 0, a call at second 30 reuses the
        // cached result and a call at second 61 queries again.
        var cTimeTicks = DateTime.Now.Ticks;
        var deltaTime = new TimeSpan(cTimeTicks - _lcmCallTime);
        if (deltaTime.TotalMilliseconds > LcmCallTimePeriod)
        {
            _lcmLastRes = _protectionService.IsLcm();
            _lcmCallTime = cTimeTicks;
        }
        if (!_lcmLastRes)
        {
            return LicenseValue.AccessLost;
        }
        return LicenseValue.Ok;
    }

    private long _lcmCallTime;
    private bool _lcmLastRes;
    /// <summary>
    /// In milliseconds, because it is compared with TotalMilliseconds.
    /// </summary>
    private const long LcmCallTimePeriod = 60000;
    private readonly ICwProtectionManager _protectionService;
    private readonly IDemonstrationChecker _demonstrationChecker;
}
