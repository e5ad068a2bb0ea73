/*
 * Holds this application's own license state, read from a key file in the settings directory and
 * refreshed by a timer. Each key check pauses the network monitor and validates through a
 * LicenseManager that uses this instance's client id. It then restarts monitoring for that key.
 * The result is cached in _licensed. Demonstration builds, and platforms where Enabled is false,
 * always report Registered.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using JetBrains.Annotations;
using Prisarix.CAE.Module.DwgExploder;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing.DemonstrationCheck;
using Prisarix.Platform.Licensing.NetworkCheck;
using Prisarix.Platform.Licensing.Terms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Platform.Licensing;

internal sealed class OwnLicenseChecker : IOwnLicenseChecker, ILicenseChecker
{
    private readonly IDemonstrationChecker _demonstrationChecker;
    private readonly IFileHelper           _fileHelper;
    private readonly Monitoring            _monitoring;

    private const    string LicFileName       = "PrisarixLicenseKey.lic";
    private const    int    CheckingInterval  = 300000; //5 min
    private readonly Timer  _timer;

    public OwnLicenseChecker(IDemonstrationChecker demonstrationChecker, IFileHelper fileHelper)
    {
        Guard.ThrowIf.Argument.IsNull(fileHelper, nameof(fileHelper));
        Guard.ThrowIf.Argument.IsNull(demonstrationChecker, nameof(demonstrationChecker));
        
        _demonstrationChecker = demonstrationChecker;
        _fileHelper = fileHelper;
        CurrentClientId = Guid.NewGuid();

        var serializer = new BinarySerializer();
        var checker    = new Checker(serializer, CurrentClientId);
        _monitoring = new Monitoring(serializer, CurrentClientId, false);

        Manager = new LicenseManager(serializer, checker);

        var start = TimeSpan.Zero;
        var step  = TimeSpan.FromMilliseconds(CheckingInterval);

        // A start of zero fires the first tick at once, then once per interval.
        _timer = new Timer(OnTick, null, start, step);
    }

    /// <summary>
    /// The version comes from ApplicationInformation.ProductVersion, or from the app info version
    /// when that is empty. new Version throws on a string it cannot parse.
    /// </summary>
    [NotNull] public ProductInfo ProductInfo => new(CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName, new Version(string.IsNullOrEmpty(ApplicationInformation.ProductVersion) ? CwPlatform.ResolveNotNull<Application.IAppInfo>().Version : ApplicationInformation.ProductVersion));
    string IOwnLicenseChecker.LicFilePath => LicFilePath;

    /// <summary>
    /// Validates a key the user entered and records the outcome. Invalid keys set NotRegistered;
    /// valid keys set Registered or NotForResale, depending on the terms flag.
    /// </summary>
    public LicenseStatusResult CheckWithInfo([NotNull] string key)
    {
        if (_demonstrationChecker.IsForDemonstration)
        {
            return new LicenseStatusResult(LicenseStatus.Valid, PlatformLocalizationDictionary.ЛицензияАктивирована.GetLocalizedString());
        }

        var status = CheckKey(key);

        if (status.Status != LicenseStatus.Valid)
        {
            Licensed = LicenseValue.NotRegistered;
            return status;
        }

        Licensed = CheckIsNotForSale(key) ? LicenseValue.NotForResale : LicenseValue.Registered;
        
        return status;
    }

    private void OnTick(object state)
    {
        if (!Enabled)
        {
            return;
        }

        // Runs the file check on the thread pool, so the timer thread does not block while the
        // network check waits.
        _ = System.Threading.Tasks.Task.Run(CheckLicenseAsync);
    }

    private void CheckLicenseAsync()
    {
        CheckIfNotDebug();
    }

    /// <summary>
    /// The compiler drops calls to this method unless RELEASE is defined. In other builds, neither
    /// the timer nor Licensed reads the file.
    /// </summary>
    [Conditional("RELEASE")]
    private void CheckIfNotDebug()
    {
        _licensed = CheckFromFile();
    }

    private Guid CurrentClientId { get; }

    private       LicenseValue? _licensed;
    private static string        LicFilePath => OS.PathCombiner.Combine(SettingsManager.SettingsDirectory, LicFileName);

    public ILicenseManager Manager { get; }

    /// <summary>
    /// The key from the file is validated first. NotForResale comes only from valid terms that have
    /// the flag set.
    /// </summary>
    private LicenseValue CheckFromFile()
    {
        var key = _fileHelper.ReadFromFile(LicFilePath);
        if (CheckKey(key).Status != LicenseStatus.Valid)
        {
            return LicenseValue.NotRegistered;
        }

        if (!CheckIsNotForSale(key))
        {
            return LicenseValue.Registered;
        }

        return LicenseValue.NotForResale;
    }

    private bool CheckIsNotForSale(string key)
    {
        // Null terms count as not for resale.
        return GetTerms(key)?.NotForResale == true;
    }

    [CanBeNull]
    private LicenseTerms GetTerms([NotNull] string key)
    {
        // Monitoring restarts in finally, so it resumes with this key even when reading the terms
        // throws.
        _monitoring.StopMonitoring();
        try
        {
            return Manager.GetTerms(key);
        }
        finally
        {
            _monitoring.StartMonitoring(key);
        }
    }

    private LicenseStatusResult CheckKey([NotNull] string key)
    {
        _monitoring.StopMonitoring();
        try
        {
            // ValidateLicense broadcasts the key and waits for replies, so this call can take
            // several seconds.
            return Manager.ValidateLicense(key, ProductInfo);
        }
        finally
        {
            _monitoring.StartMonitoring(key);
        }
    }

    /// <summary>
    /// Licensing is enforced only on one CadPlatform value; on every other platform, Check reports
    /// Registered.
    /// </summary>
    public bool Enabled => CwPlatform.CadPlatform == CadPlatform.BricsCad;

    public LicenseValue Check()
    {
        if (!Enabled)
        {
            return LicenseValue.Registered;
        }

        return Licensed;
    }

    /// <summary>
    /// The cache fills lazily. The first read stores Registered and then overwrites it with the
    /// file result when the file check is compiled in; otherwise Registered stays.
    /// </summary>
    private LicenseValue Licensed
    {
        get
        {
            if (_demonstrationChecker.IsForDemonstration)
            {
                return LicenseValue.Registered;
            }

            if (_licensed != null)
            {
                return _licensed.Value;
            }

            _licensed = LicenseValue.Registered;
            
            CheckIfNotDebug();

            return _licensed.Value;
        }
        set => _licensed = value;
    }
}
