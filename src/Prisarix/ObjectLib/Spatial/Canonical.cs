using System;
using System.Globalization;

namespace Prisarix.ObjectLib.Spatial;

/// <summary>Deterministic fingerprinting of plan content.</summary>
/// <remarks><para>
/// The canon rounds coordinates to six decimals (a thousandth of a millimetre
/// on the plan) before formatting, so a double that round-tripped through the
/// database is the same canon as the original; raw values would compare as
/// bit-unequal and the fingerprint would never match across a save/load
/// boundary. 64-bit FNV-1a (offset basis 0xcbf29ce484222325, prime
/// 0x100000001b3); accidental-collision detection only, so the DoS resistance
/// a cryptographic hash would buy is not the requirement.
/// </para></remarks>
internal static class Canonical
{
    // FNV-1a, 64-bit. Constants are the published FNV values.
    private const ulong OffsetBasis = 14695981039346656037UL;
    private const ulong Prime = 1099511628211UL;

    public static string Number(double value)
    {
        // Six decimals: a thousandth of a millimetre, finer than any drawing
        // tool writes; round-trip format keeps full-resolution textual value.
        double quantised = Math.Round(value, 6);
        // Math.Round keeps a negative zero, and "R" would print it as "-0". Mapping it to 0 gives
        // -0.0 and 0.0 one canon. Example: 1.23456789 becomes "1.234568".
        return (quantised == 0 ? 0 : quantised).ToString("R", CultureInfo.InvariantCulture);
    }

    public static string Hash(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        ulong h = OffsetBasis;
        // Both bytes of each UTF-16 code unit are hashed, so texts that differ only in a high byte
        // get different fingerprints.
        foreach (char ch in text)
        {
            // UTF-16 code unit, low byte then high byte: platform-independent.
            h = (h ^ (byte)ch) * Prime;
            h = (h ^ (byte)(ch >> 8)) * Prime;
        }
        // Always sixteen upper-case hex digits, including leading zeros, so fingerprints compare
        // as fixed-width text.
        return h.ToString("X16", CultureInfo.InvariantCulture);
    }
}
