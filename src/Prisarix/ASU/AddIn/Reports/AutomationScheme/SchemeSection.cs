/*
 * Holds one titled section of an automation scheme and its device groups, both fixed when the
 * section is created.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

public sealed class SchemeSection
{
    public SchemeSection(String title, ImmutableArray<SchemeGroup> groups)
    {
        // A null title throws here, before any property is assigned.
        Guard.ThrowIf.Argument.IsNull(title);
        this.Title = title;
        this.Groups = groups;
    }

    public String Title { get; }
    public ImmutableArray<SchemeGroup> Groups { get; }
}
