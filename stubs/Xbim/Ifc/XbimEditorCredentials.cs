// Stand-in for Xbim, written from the callers: who edits a model, written into its owner history.
namespace Xbim.Ifc
{
    /// <summary>
    /// The editing person, organisation and application, from which a model makes its default owning
    /// user and application.
    /// </summary>
    public sealed class XbimEditorCredentials
    {
        public string ApplicationDevelopersName { get; set; }

        public string ApplicationFullName { get; set; }

        public string ApplicationIdentifier { get; set; }

        public string ApplicationVersion { get; set; }

        public string EditorsFamilyName { get; set; }

        public string EditorsGivenName { get; set; }

        public string EditorsOrganisationName { get; set; }
    }
}
