/*
 * Collects the results of one native license checkout. The native side reports failure through
 * OnLicenseFailedCallback, which marks the instance invalid and records the status. It reports
 * details through OnFlexInformationCallback, which reads a string or an integer from the given
 * pointer depending on the id. Each property keeps its default until a matching callback arrives,
 * so a run with no callbacks leaves IsValid true and every other value null or zero.
 */
namespace Prisarix.SelreLio;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

public sealed class FlexLmLicenseInformation
{
    /// <summary>
    /// Starts true; only a failure callback sets it to false, and nothing sets it back.
    /// </summary>
    public bool IsValid { get; private set; } = true;
    public LicenseFailedStatus? FailedStatus { get; private set; }
    public string? VendorString { get; private set; }
    public string? ExpirationDate { get; private set; }
    public string? SerialNumer { get; private set; }
    public int LicenseUsersCount { get; private set; }
    public string? IssuerNikname { get; private set; }
    public string? Hostid { get; private set; }
    public string? ServerName { get; private set; }
    public int LmACheckInterval { get; private set; }
    public int LmARetryInterval { get; private set; }
    public int LmARetryCount { get; private set; }

    public void OnLicenseFailedCallback(int failedStatus)
    {
        IsValid = false;

        try
        {
            FailedStatus = (LicenseFailedStatus)failedStatus;
        }
        catch (Exception)
        {
        }
    }

    public int OnFlexInformationCallback(int id, nint pData)
    {
        try
        {
            // Negative ids carry strings, except -4, which carries an integer; ids 6, 7 and 9 also
            // carry integers. Id 71 returns 1, and every other id, listed or not, returns 0. A
            // read that throws is swallowed and also yields 0.
            switch (id)
            {
                case -1: VendorString = ReadStringInformation(pData); break;
                case -2: ExpirationDate = ReadStringInformation(pData); break;
                case -3: SerialNumer = ReadStringInformation(pData); break;
                case -4: LicenseUsersCount = ReadInt(pData); break;
                case -5: IssuerNikname = ReadStringInformation(pData); break;
                case -6: Hostid = ReadStringInformation(pData); break;
                case -7: ServerName = ReadStringInformation(pData); break;

                case 6: LmACheckInterval = ReadInt(pData); break;
                case 7: LmARetryInterval = ReadInt(pData); break;
                case 9: LmARetryCount = ReadInt(pData); break;

                case 71: return 1;
                case 0: break;
                case 1: break;
                case 2: break;
                case 3: break;
                case 4: break;
                case 5: break;
                case 8: break;
            }
        }
        catch (Exception)
        {
        }

        return 0;
    }

    private string ReadStringInformation(nint pData)
    {
        List<byte> stringBytes = [];

        // Reads up to the first zero byte, taking at most 1024 bytes; text with no terminator in
        // that range is cut at 1024 bytes before UTF-8 decoding.
        for (int i = 0; i < 1024; i++)
        {
            byte c = Marshal.ReadByte(pData, i);

            if (c == 0)
            {
                break;
            }

            stringBytes.Add(c);
        }

        return Encoding.UTF8.GetString(stringBytes.ToArray());
    }

    private int ReadInt(nint pData)
    {
        // In a 64-bit process the value is read as 8 bytes and truncated to int; otherwise 4 bytes
        // are read.
        if (IntPtr.Size == 8)
        {
            return (int)Marshal.ReadInt64(pData);
        }

        return Marshal.ReadInt32(pData);
    }
}
