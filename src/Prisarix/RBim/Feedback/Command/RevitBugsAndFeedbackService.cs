/*
 * Sends bug reports and feedback to a SOAP web service over HttpWebRequest. Each public method
 * checks its arguments for null, builds the SOAP envelope as a string with escaped values, encodes
 * it as UTF-8 and POSTs it through a request from NewHttpWebRequest. It then deserializes the
 * reply into its own Envelope type and returns the service's boolean result. The service address
 * is read again for every request, so a changed setting applies to the next call. Network, HTTP
 * and XML errors are not caught here and reach the caller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml.Serialization;
using Prisarix.Common;
using Prisarix.RBim.Feedback.Command.AddBug;
using Prisarix.RBim.Feedback.Command.AddFeedback;
using AddBugEnvelope = Prisarix.RBim.Feedback.Command.AddBug.Envelope;
using AddFeedbackEnvelope = Prisarix.RBim.Feedback.Command.AddFeedback.Envelope;

namespace Prisarix.RBim.Feedback.Command
{
    [ExcludeFromCodeCoverage]
    [Localizable(false)]
    public class RevitBugsAndFeedbackService
    {
        #region Constants

        private const string DefaultUrl = "http://support.example/bugz/RevitBugsAndFeedbackService.asmx";

        // The address can be set from outside (see BugsServiceSettings); the Host header follows it.
        private static Uri Url => Prisarix.Utils.BugsService.BugsServiceSettings.GetServiceUri(DefaultUrl);

        /// <summary>
        /// Authority includes the port only when it differs from the scheme default: a service on
        /// port 8080 gives host:8080, while http on port 80 gives just the host.
        /// </summary>
        private static string Host => Url.Authority;

        /// <summary>
        /// SOAP 1.1 content type; its charset matches the UTF-8 encoding used for the body.
        /// </summary>
        private const string ContentType = "text/xml; charset=utf-8";

        #endregion

        /// <summary>
        /// Null arguments throw; empty strings are allowed and are sent as empty elements.
        /// </summary>
        public bool AddBug(string summary, string description, string environment, string comment)
        {
            Guard.ThrowIf.Argument.IsNull(summary, "summary");
            Guard.ThrowIf.Argument.IsNull(description, "description");
            Guard.ThrowIf.Argument.IsNull(environment, "environment");
            Guard.ThrowIf.Argument.IsNull(comment, "comment");

            // Each value is escaped so markup characters in user text keep the XML well formed;
            // for example "a<b" becomes "a&lt;b". XML element names are case-sensitive, so keep
            // them exactly as the service expects.
            string soapMessageToString =
               "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope " +
               "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
               "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
               "xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
               "   <soap:Body>" +
               "    <AddBug xmlns=\"http://microsoft.com/webservices/\">" +
               "      <summary>" + SecurityElement.Escape(summary) + "</summary>" +
               "      <description>" + SecurityElement.Escape(description) + "</description>" +
               "      <environment>" + SecurityElement.Escape(environment) + "</environment>" +
               "      <comment>" + SecurityElement.Escape(comment) + "</comment>" +
               "    </AddBug>" +
               "  </soap:Body>" +
               "</soap:Envelope>";

            // This byte array is both the body and the source of ContentLength, so the two agree
            // even when non-ASCII text takes several bytes per character.
            var soapMessageSource = Encoding.UTF8.GetBytes(soapMessageToString);
            var httpWebRequest = NewHttpWebRequest(soapMessageSource);
            // The request stream must be closed, which completes the body, before GetResponse is
            // called.
            using (var stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(soapMessageSource, 0, soapMessageSource.Length);
            }

            // GetResponse throws WebException for error status codes, so only a successful reply
            // reaches the deserializer.
            using (var httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse())
            {
                var responseStream = httpWebResponse.GetResponseStream();
                // The response stream is checked so that a null stream fails with a guard error
                // instead of inside StreamReader.
                Guard.ThrowIf.Variable.IsNull(responseStream, "responseStream");

                using (var streamReader = new StreamReader(responseStream, Encoding.Default))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AddBugEnvelope));
                    var result = (AddBugEnvelope)serializer.Deserialize(System.Xml.XmlReader.Create(streamReader));
                    return result.Body.AddBugResponse.AddBugResult;
                }                
            }
        }

        /// <summary>
        /// Follows the same sequence as AddBug with a different element set; its element names mix
        /// capitalised and lower-case forms, unlike AddBug's.
        /// </summary>
        public bool AddFeedback([NotNull] string email, [NotNull] string description, [NotNull] string environment)
        {
            Guard.ThrowIf.Argument.IsNull(email, "email");
            Guard.ThrowIf.Argument.IsNull(description, "description");
            Guard.ThrowIf.Argument.IsNull(environment, "environment");

            string soapMessageToString =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                "xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                "  <soap:Body>" +
                "    <AddFeedback xmlns=\"http://microsoft.com/webservices/\">" +
                "      <Email>" + SecurityElement.Escape(email) + "</Email>" +
                "      <description>" + SecurityElement.Escape(description) + "</description>" +
                "      <Environment>" + SecurityElement.Escape(environment) + "</Environment>" +
                "    </AddFeedback>" +
                "  </soap:Body>" +
                "</soap:Envelope>";

            var soapMessageSource = Encoding.UTF8.GetBytes(soapMessageToString);
            var httpWebRequest = NewHttpWebRequest(soapMessageSource);
            using (var stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(soapMessageSource, 0, soapMessageSource.Length);
            }

            using (var httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse())
            {
                var responseStream = httpWebResponse.GetResponseStream();
                Guard.ThrowIf.Variable.IsNull(responseStream, "responseStream");

                using (var streamReader = new StreamReader(responseStream, Encoding.Default))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AddFeedbackEnvelope));
                    var result = (AddFeedbackEnvelope)serializer.Deserialize(System.Xml.XmlReader.Create(streamReader));
                    return result.Body.AddFeedbackResponse.AddFeedbackResult;
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds a POST request for the current service address; the caller must still write
        /// exactly requestBody.Length bytes, because ContentLength is fixed here.
        /// </summary>
        private static HttpWebRequest NewHttpWebRequest(byte[] requestBody)
        {
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(Url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ProtocolVersion = new Version(1, 1);
            httpWebRequest.Host = Host;
            httpWebRequest.ContentType = ContentType;
            httpWebRequest.ContentLength = requestBody.Length;

            return httpWebRequest;
        }

        #endregion
    }
}
