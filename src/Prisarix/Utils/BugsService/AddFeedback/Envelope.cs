namespace Prisarix.Utils.BugsService.AddFeedback
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// The SOAP 1.1 envelope of the service's reply to AddFeedback; XmlSerializer reads the reply into it.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(Namespace = "http://schemas.xmlsoap.org/soap/envelope/", IsNullable = false)]
    [ExcludeFromCodeCoverage]
    public class Envelope
    {
        /// <summary>
        /// The soap:Body element; null when the reply has none.
        /// </summary>
        public EnvelopeBody Body { get; set; }
    }

    /// <summary>
    /// The soap:Body of the reply, holding the service's AddFeedbackResponse element.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [ExcludeFromCodeCoverage]
    public class EnvelopeBody
    {
        /// <summary>
        /// The reply element, in the service's own namespace.
        /// </summary>
        [XmlElement(Namespace = "http://microsoft.com/webservices/")]
        public AddFeedbackResponse AddFeedbackResponse { get; set; }
    }
}
