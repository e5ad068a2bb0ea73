/*
 * Describes a table field by name, title, type, default and required flag, and reads or writes its
 * value on a record.
 */
using System;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant.Catalog;

public interface ICatalogField
{
    string Name { get; }

    string Title { get; }

    Type Type { get; }

    object? Default { get; }

    bool Required { get; }

    object? Read(IDbObject record);

    void Write(IDbObject record, object? value);
}
