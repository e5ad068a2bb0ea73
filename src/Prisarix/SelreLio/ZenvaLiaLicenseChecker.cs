/*
 * Runs the native checkout through ILicensePlatformInvoke into a fresh FlexLmLicenseInformation
 * and turns the collected data into a LicenseStatusResult. Validity depends only on whether a
 * failure callback fired. The message is built from the reported details in the current
 * localization.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Platform;
using Prisarix.Platform.Licensing;
using Prisarix.Utils;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SelreLio;

[Component]
public sealed class ZenvaLiaLicenseChecker: ICSoftLicenseChecker
{
    private readonly ILicensePlatformInvoke _licensePlatformInvoke;

    public ZenvaLiaLicenseChecker(ILicensePlatformInvoke licensePlatformInvoke)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(licensePlatformInvoke, nameof(licensePlatformInvoke));

        _licensePlatformInvoke = licensePlatformInvoke;
    }

    public LicenseStatusResult CheckLicense()
    {
        // A new collector for each call keeps the results of separate checks apart.
        FlexLmLicenseInformation result = new();
        _licensePlatformInvoke.CheckLicense(result.OnLicenseFailedCallback, result.OnFlexInformationCallback);

        // Validity is read right after CheckLicense returns, so the result reflects only the
        // callbacks that ran during that call.
        return new(result.IsValid ?
            LicenseStatus.Valid :
            LicenseStatus.Invalid,
            ReadStatusInformation(result)
        );
    }

    private static string ReadStatusInformation(FlexLmLicenseInformation licenseInformation)
    {
        try
        {
            // An invalid license gets only a fixed localized message; the recorded failure status
            // is not included.
            if (!licenseInformation.IsValid)
            {
                return Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.NotActiveLicense);
            }

            System.Text.StringBuilder builder = new();
            builder.AppendLine($"{Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.LicenseSerialNumber)}: {licenseInformation.SerialNumer}");

            if (!string.IsNullOrEmpty(licenseInformation.ServerName))
            {
                builder.AppendLine($"{Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.LicenseServerName)}: {licenseInformation.ServerName}");
            }

            // Adds a line when the vendor string contains NFR, matched case-sensitively; a null
            // vendor string skips the line.
            if (licenseInformation.VendorString?.Contains("NFR") == true)
            {
                builder.AppendLine(Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.NFR));
            }

            // An empty date or the value 1-jan-0 is treated as no expiry and shown with the
            // LicenseInfinity message. A date that DateTime.TryParse accepts under the current
            // culture is reformatted as dd/MM/yyyy; otherwise the raw text is shown.
            if (!string.IsNullOrEmpty(licenseInformation.ExpirationDate) && licenseInformation.ExpirationDate != "1-jan-0")
            {
                string expirationDate = licenseInformation.ExpirationDate;

                if (DateTime.TryParse(licenseInformation.ExpirationDate, out DateTime expirationDateValue))
                {
                    expirationDate = expirationDateValue.ToString("dd'/'MM'/'yyyy");
                }

                builder.AppendLine($"{Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.LicenseExpirationDate)}: {expirationDate}");
            }
            else
            {
                builder.AppendLine(Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.LicenseInfinity));
            }

            return builder.ToString();
        }
        catch (Exception)
        {
            // Any failure while building the text yields an empty message instead of an exception,
            // while the validity status from CheckLicense still stands.
            return string.Empty;
        }
    }
}
