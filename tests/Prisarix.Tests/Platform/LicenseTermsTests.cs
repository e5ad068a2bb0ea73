/*
 * Builds time-bound licence terms for one product over three date windows and validates each
 * against a ProductInfo of version 1.0.
 */
using System;
using Prisarix.Platform.Licensing;
using Prisarix.Platform.Licensing.Terms;
using Xunit;

namespace Prisarix.Tests.Platform
{
    public class LicenseTermsTests
    {
        private static ProductInfo Product(string name)
        {
            return new ProductInfo(name, new Version(1, 0));
        }

        [Fact]
        public void TimeBoundLicenceIsInvalidOutsideItsDatesAndForAnotherProduct()
        {
            // All three terms share one id, so only their dates and the product they are checked
            // against differ.
            var id = Guid.NewGuid();
            // One licence ended yesterday, one starts tomorrow, and only the last one's window
            // contains the present moment.
            var expired = new LicenseTermsTimeBound("user", "Electrica", DateTime.Now.AddYears(-2), DateTime.Now.AddDays(-1), id);
            var notYet = new LicenseTermsTimeBound("user", "Electrica", DateTime.Now.AddDays(1), DateTime.Now.AddYears(1), id);
            var current = new LicenseTermsTimeBound("user", "Electrica", DateTime.Now.AddDays(-1), DateTime.Now.AddYears(1), id);

            Assert.Equal(LicenseStatus.Invalid, expired.Validate(Product("Electrica")));
            Assert.Equal(LicenseStatus.Invalid, notYet.Validate(Product("Electrica")));
            // The dates are valid here, but the product name does not match.
            Assert.Equal(LicenseStatus.Invalid, current.Validate(Product("SCS")));
            Assert.Equal(LicenseStatus.Valid, current.Validate(Product("Electrica")));
        }
    }
}
