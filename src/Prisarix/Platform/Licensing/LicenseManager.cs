/*
 * Turns a license key string into a verdict. The key is a base64 serialized License. Its terms are
 * checked against a DSA signature with the embedded public key, then deserialized and validated
 * against the product. The key is then broadcast over the network to see whether another computer
 * is running it. Every failure becomes an Invalid result with a localized message, not an
 * exception.
 */
using System;
using System.Security.Cryptography;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Platform.Licensing.NetworkCheck;
using Prisarix.Platform.Licensing.Terms;
using Prisarix.Platform.Localization;

namespace Prisarix.Platform.Licensing;

public sealed class LicenseManager : ILicenseManager
{
    private readonly IBinarySerializer _serializer;
    private readonly IChecker          _networkChecker;

    /// <summary>
    /// DSA public key in XML form; it is used only to verify signatures.
    /// </summary>
    private const string PublicKey =
        "<DSAKeyValue><P>11uHRBvMg8NytKQymFoIMU8e5vVKz0pje8gvSbmx41sNRphr4UIgvmU4sBvigSSmBrsb4+NrOnuRevwaZvUFNMPReDqGrEcJd1ty0QyZ0Z1ZF0Z2oTYK/va8QXjUPhKLO9XWyOtFusL9Mlcx4FTpi4dc5/6DGogOEmqrrN8QK9s=</P><Q>kpJiVrFrLXUeOJoe1l8MGp1vBj0=</Q><G>zviJEjE99SJeZzJaQJL3lv5VnxsBJCCrNZN5NKboz6wbABa6e1jbyT5JLKezwbdIIh2+iGptwimEuc2wKC15TXxwwTd7oKt1dbTkjd5xm1fFoqwPfqjF8DmsBQnln8Vmo3D6MpAEWnSHH+l5bRaYeVIblPsXtsZ6MC04HKNJZkI=</G><Y>PQLW7gYRt2keCHs9fDC71DPrMh1Tg+iM9RFJlZdhKr+5p1kHWUhRL9x0CdKjoZbGiDRZZWiDzlsKGpsCvmFMkFWUGf+jee9FiNiKJgsPK1Zq/hztuPw7FUFeTpuWrf677yWJFmRpPthXrwWLcRCVbVZQTI8NP2FkxhjqLz4eV1A=</Y><Seed>6fC09bF+DNJy+KU+bO/WelJjlWo=</Seed><PgenCounter>9g==</PgenCounter></DSAKeyValue>";

    public LicenseManager(IBinarySerializer serializer, IChecker networkChecker)
    {
        Guard.ThrowIf.Argument.IsNull(networkChecker, nameof(networkChecker));
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));

        _serializer    = serializer;
        _networkChecker = networkChecker;
    }

    /// <summary>
    /// Checks run in this order: empty key, unparseable key, bad signature or terms, empty license
    /// id, terms failing Validate, then use on another computer.
    /// </summary>
    public LicenseStatusResult ValidateLicense([CanBeNull] string licenseKey, ProductInfo validationInfo)
    {
        if (string.IsNullOrEmpty(licenseKey))
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.ЛицензияНеЗадана.GetLocalizedString());
        }

        var license = GetLicense(licenseKey);
        if (license == null)
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.ЛицензияНеЗадана.GetLocalizedString());
        }

        var terms = GetTerms(license);
        if (terms == null)
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.НекорректныйКлюч.GetLocalizedString());
        }

        if (terms.LicenseId == Guid.Empty)
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.НекорректныйКлюч.GetLocalizedString());
        }

        var licenseValidation = terms.Validate(validationInfo);
        // The network check runs before the terms result is looked at, so it waits for replies
        // even when the terms are already invalid.
        var isUsedOnAnotherPc = _networkChecker.Check(licenseKey);

        if (licenseValidation == LicenseStatus.Invalid)
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.ЛицензияНеДействительна.GetLocalizedString());
        }

        if (isUsedOnAnotherPc)
        {
            return new LicenseStatusResult(LicenseStatus.Invalid, PlatformLocalizationDictionary.ЛицензияИспользуетсяНаДругомКомьютере.GetLocalizedString());
        }

        return new LicenseStatusResult(LicenseStatus.Valid, PlatformLocalizationDictionary.ЛицензияАктивирована.GetLocalizedString());
    }

    /// <summary>
    /// Returns an empty string for any key that does not yield signed terms. An empty key ends up
    /// here because GetLicense catches the serializer's exception.
    /// </summary>
    public string GetUserName([CanBeNull] string licenseKey)
    {
        var license = GetLicense(licenseKey);
        if (license == null)
        {
            return string.Empty;
        }

        var terms = GetTerms(license);
        if (terms != null)
        {
            return terms.UserName;
        }

        return string.Empty;
    }

    /// <summary>
    /// Public entry for callers that need the terms. It returns null for empty, malformed or
    /// unsigned keys.
    /// </summary>
    [CanBeNull]
    public LicenseTerms GetTerms([CanBeNull] string licenseKey)
    {
        if (string.IsNullOrEmpty(licenseKey))
        {
            return null;
        }

        var license = GetLicense(licenseKey);
        if (license == null)
        {
            return null;
        }

        return GetTerms(license);
    }

    /// <summary>
    /// The signature covers the decoded bytes of the terms string. The same terms are deserialized
    /// only after VerifyData succeeds, so altered terms give null.
    /// </summary>
    [CanBeNull]
    private LicenseTerms GetTerms(License license)
    {
        if (license.LicenseTerms == null || license.Signature == null)
        {
            return null;
        }

        var lt = Convert.FromBase64String(license.LicenseTerms);
        var sign = Convert.FromBase64String(license.Signature);

        // A new provider is created and loaded with the public key on every call.
        var dsaCsp = new DSACryptoServiceProvider();
        dsaCsp.FromXmlString(PublicKey);

        if (!dsaCsp.VerifyData(lt, sign))
        {
            return null;
        }

        try
        {
            // DeserializeFromString decodes the base64 again itself. A wrong type throws
            // ApplicationException, which is caught here.
            return _serializer.DeserializeFromString<LicenseTerms>(license.LicenseTerms);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Any deserialization failure, including a null or empty key, becomes null.
    /// </summary>
    [CanBeNull]
    private License GetLicense([CanBeNull] string licenseKey)
    {
        try
        {
            return _serializer.DeserializeFromString<License>(licenseKey);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
