/*
 * Holds the boolean AddBugResult that XmlSerializer reads from the service reply;
 * RevitBugsAndFeedbackService.AddBug returns it after unwrapping the envelope. If the element is
 * absent, the field keeps its default of false.
 */
namespace Prisarix.RBim.Feedback.Command.AddBug
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [Serializable]
    [DesignerCategory("code")]
    [XmlRoot(Namespace = "http://microsoft.com/webservices/", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://microsoft.com/webservices/")]
    [ExcludeFromCodeCoverage]
    public class AddBugResponse
    {
        #region Fields

        private bool addBugResultField;

        #endregion

        #region Public Properties

        public bool AddBugResult
        {
            get { return this.addBugResultField; }
            set { this.addBugResultField = value; }
        }

        #endregion
    }
}
