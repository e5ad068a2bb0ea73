// Stand-in for Xbim, written from the callers: the schema versions and the header of a STEP (.ifc) file.
using System.Collections.Generic;

namespace Xbim.Common.Step21
{
    /// <summary>
    /// The IFC schema a model is written in.
    /// </summary>
    public enum XbimSchemaVersion
    {
        Ifc4,
        Ifc2X3
    }

    /// <summary>
    /// The HEADER section of a STEP file.
    /// </summary>
    public sealed class StepFileHeader
    {
        public StepFileDescription FileDescription { get; } = new StepFileDescription();

        public StepFileName FileName { get; } = new StepFileName();

        public StepFileSchema FileSchema { get; } = new StepFileSchema();
    }

    /// <summary>
    /// FILE_DESCRIPTION: the view definition and the implementation level.
    /// </summary>
    public sealed class StepFileDescription
    {
        public List<string> Description { get; } = new List<string> { "ViewDefinition [CoordinationView]" };

        public string ImplementationLevel { get; set; } = "2;1";
    }

    /// <summary>
    /// FILE_NAME: the name of the file, when and by whom it was written.
    /// </summary>
    public sealed class StepFileName
    {
        public string Name { get; set; } = string.Empty;

        public string TimeStamp { get; set; } = string.Empty;

        public List<string> AuthorName { get; } = new List<string>();

        public List<string> Organization { get; } = new List<string>();

        public string PreprocessorVersion { get; set; } = string.Empty;

        public string OriginatingSystem { get; set; } = string.Empty;

        public string AuthorizationName { get; set; } = string.Empty;
    }

    /// <summary>
    /// FILE_SCHEMA: the schema identifiers, e.g. IFC4.
    /// </summary>
    public sealed class StepFileSchema
    {
        public List<string> Schemas { get; } = new List<string>();
    }
}
