/*
 * Class attribute describing a document type by file name, default folder, view types, default
 * order, default applications and a separate icon for corrupted files.
 */
using System;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public sealed class DocumentAttribute : ItemIconedAttribute
{
    public string FileName { get; set; }
    public object DefaultFolder { get; set; }
    public Type[] ViewTypes { get; set; }
    /// <summary>
    /// Defaults to true unless a declaration sets it to false.
    /// </summary>
    public bool IsCanBeCreatedByUI { get; set; } = true;
    public ApplicationTypeEnum[] DefaultDocumentApplications { get; set; }
    public int DefaultOrder { get; set; }
    public object IconCorrupted { get; set; }
}
