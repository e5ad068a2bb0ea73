namespace Prisarix.RBim.Feedback.Command.AddFeedback
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// The AddFeedbackResponse element of the reply; the namespace must match the reply exactly.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://microsoft.com/webservices/")]
    [XmlRoot(Namespace = "http://microsoft.com/webservices/", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class AddFeedbackResponse
    {
        /// <summary>
        /// Result flag from the reply element; false when the element is absent.
        /// </summary>
        public bool AddFeedbackResult { get; set; }
    }
}
