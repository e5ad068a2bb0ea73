/*
 * Combines the registered license checkers into one LicenseValue. It raises LicenseStatusChanged
 * when that value differs from the one returned by the previous call. A demonstration build
 * returns Registered straight away, without running any checker or changing the stored result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing.DemonstrationCheck;
using Prisarix.Utils;

namespace Prisarix.Platform.Licensing;

[Component]
public sealed class LicenseService : ILicenseService
{
    private readonly IDemonstrationChecker _demonstrationChecker;
    private readonly List<ILicenseChecker> _checkers = [];

    public LicenseService(IDemonstrationChecker demonstrationChecker)
    {
        Guard.ThrowIf.Argument.IsNull(demonstrationChecker, nameof(demonstrationChecker));

        _demonstrationChecker = demonstrationChecker;
    }

    /// <summary>
    /// Checkers must be added before CheckLicense is called; with none, First throws
    /// InvalidOperationException.
    /// </summary>
    public void AddChecker(ILicenseChecker checker) => _checkers.Add(checker);

    public LicenseValue CheckLicense()
    {
        if (_demonstrationChecker.IsForDemonstration)
        {
            return LicenseValue.Registered;
        }

        var beforeInvoke = _lcmLastRes;
        _lcmLastRes = CheckLicenseInternal();

        if (beforeInvoke != _lcmLastRes)
        {
            OnLicenseStatusChanged();
        }

        return _lcmLastRes;
    }

    public event EventHandler LicenseStatusChanged;

    private void OnLicenseStatusChanged() => LicenseStatusChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Takes the smallest of all checker results, by the enum's underlying order.
    /// </summary>
    private LicenseValue CheckLicenseInternal() => _checkers.Select(c => c.Check()).ToList().OrderBy(e => e).First();
    /// <summary>
    /// Starts at the enum default, so a first result equal to that default raises no event.
    /// </summary>
    private LicenseValue _lcmLastRes;
}
