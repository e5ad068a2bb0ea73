/*
 * Turns a device address string into integers, either as one number or as an inclusive
 * "first-last" range expanded into every address in it. Callers try the single form first and fall
 * back to the range form.
 */
namespace Prisarix.OPS.FireSchema.Generator
{
    using System;
    using System.Linq;

    public static class AddressIntRangeConverter
    {
        public static bool TryGetSimpleAddress(string addressString, out int address)
        {
            return int.TryParse(addressString, out address);
        }

        /// <summary>
        /// A range string expands to every address between its ends: "3-5" gives [3, 4, 5] and
        /// "5-5" gives [5]. "5-3", "3-" and "1-2-3" all return false with an empty array, as does a
        /// leading minus sign, because it adds an extra split part.
        /// </summary>
        public static bool TryGetMultipleAddress(string addressString, out int[] addresses)
        {
            var addressStrings = addressString.Split('-');
            if (addressStrings.Length != 2)
            {
                addresses = Array.Empty<int>();
                return false;
            }

            var firstIsInt = int.TryParse(addressStrings[0], out var firstAddress);
            var lastIsInt = int.TryParse(addressStrings[1], out var lastAddress);

            if (!firstIsInt || !lastIsInt)
            {
                addresses = Array.Empty<int>();
                return false;
            }

            var length = lastAddress - firstAddress + 1;
            if (length < 1)
            {
                addresses = Array.Empty<int>();
                return false;
            }

            addresses = Enumerable.Range(firstAddress, length).ToArray();
            return true;
        }
    }
}
