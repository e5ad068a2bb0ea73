/*
 * Empty marker attribute; the strategy resolver scans loaded types that carry it.
 */
using System;

namespace Prisarix.Data.ExcelImpoter
{
    public sealed class ExcelImportStrategyAttribute : Attribute
    { }
}
