/*
 * A hand-built SOAP 1.1 client for the bug tracker web service. AddBug and AddFeedback each escape
 * their arguments into a fixed envelope, encode it as UTF-8 and post it through NewHttpWebRequest
 * to the configured URL. They then deserialize the reply into an operation-specific Envelope type
 * and return its boolean result element. Each call is synchronous and opens its own request.
 * Network failures, HTTP error statuses and malformed XML surface as exceptions from the framework
 * calls.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Prisarix.Utils.BugsService;

[ExcludeFromCodeCoverage]
[Localizable(false)]
public sealed class BugsService : IBugsService
{
	#region Constants
	private const string DefaultUrl = @"http://bugtracker.example/bugz/BugzService.asmx";
	// The address can be set from outside (see BugsServiceSettings); the Host header follows it.
	private static Uri Url => BugsServiceSettings.GetServiceUri(DefaultUrl);
	private static string Host => Url.Authority;
	private const string ContentType = @"text/xml; charset=utf-8";
	#endregion

	#region Public methods
	/// <summary>
	/// All four arguments must be non-null. Empty strings pass the guards and are sent as empty
	/// elements.
	/// </summary>
	public bool AddBug(string summary, string description, string environment, string comment)
	{
		Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		Guard.ThrowIf.Argument.IsNull(environment, nameof(environment));
		Guard.ThrowIf.Argument.IsNull(comment, nameof(comment));

		// SecurityElement.Escape turns &, <, >, " and ' into entities so user text cannot break
		// the XML; "a<b" becomes "a&lt;b". Element names and the namespace must match the
		// service's AddBug operation.
		var soapEnvelope =
			@"<?xml version=""1.0"" encoding=""utf-8""?>" +
			@"<soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">" +
			   @"   <soap:Body>" +
			    @"    <AddBug xmlns=""http://microsoft.com/webservices/"">" +
			      @"      <summary>" + SecurityElement.Escape(summary) + @"</summary>" +
			      @"      <description>" + SecurityElement.Escape(description) + @"</description>" +
			      @"      <environment>" + SecurityElement.Escape(environment) + @"</environment>" +
			      @"      <comment>" + SecurityElement.Escape(comment) + @"</comment>" +
			    @"    </AddBug>" +
			  @"  </soap:Body>" +
			@"</soap:Envelope>";

		// ContentLength is set from this byte array, not from the string length, because non-ASCII
		// text takes more bytes: "Версия" is 6 characters but 12 UTF-8 bytes.
		var requestBody = Encoding.UTF8.GetBytes(soapEnvelope);

		// Send an HTTP POST SOAP 1.1 Request
		var httpWebRequest = NewHttpWebRequest(requestBody);

		// The full body must be written and the stream closed before GetResponse, or the declared
		// ContentLength is not met.
		using (var requestStream = httpWebRequest.GetRequestStream())
		{
			requestStream.Write(requestBody, 0, requestBody.Length);
		}

		// Get a proxy to an HTTP POST SOAP 1.1 Response
		using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
		{
			var responseStream = httpWebResponse.GetResponseStream();
			Guard.ThrowIf.Variable.IsNull(responseStream, nameof(responseStream));
			// The reply is decoded with Encoding.Default unless a byte-order mark says otherwise.
			// The XML declaration's encoding is not consulted, because the XmlReader receives
			// already-decoded text.
			using (var httpResponseStreamReader = new StreamReader(responseStream!, Encoding.Default))
			{
				var xmlSerializer = new XmlSerializer(typeof (Prisarix.Utils.BugsService.AddBug.Envelope));
				var xmlReader = XmlReader.Create(httpResponseStreamReader);
				var result = (Prisarix.Utils.BugsService.AddBug.Envelope)xmlSerializer.Deserialize(xmlReader);
				// If the reply lacks Body or AddBugResponse, the member chain meets a null and
				// throws.
				return result.Body.AddBugResponse.AddBugResult;
			}
		}
	}

	/// <summary>
	/// Follows the same request and response sequence as AddBug, with only summary and description,
	/// and parses the reply with the AddFeedback envelope types.
	/// </summary>
	public bool AddFeedback(string summary, string description)
	{
		Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));

		var soapEnvelope =
		    @"<?xml version=""1.0"" encoding=""utf-8""?>" +
		    @"<soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">" +
		        @"  <soap:Body>" +
		        @"    <AddFeedback xmlns=""http://microsoft.com/webservices/"">" +
		            @"      <summary>" + SecurityElement.Escape(summary) + @"</summary>" +
		            @"      <description>" + SecurityElement.Escape(description) + @"</description>" +
		        @"    </AddFeedback>" +
		        @"  </soap:Body>" +
		    @"</soap:Envelope>";

		var requestBody = Encoding.UTF8.GetBytes(soapEnvelope);

		// Send an HTTP POST SOAP 1.1 Request
		var httpWebRequest = NewHttpWebRequest(requestBody);

		using (var requestStream = httpWebRequest.GetRequestStream())
		{
			requestStream.Write(requestBody, 0, requestBody.Length);
		}

		// Get a proxy to an HTTP POST SOAP 1.1 Response
		using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
		{
			var responseStream = httpWebResponse.GetResponseStream();
			Guard.ThrowIf.Variable.IsNull(responseStream, nameof(responseStream));
			using (var httpResponseStreamReader = new StreamReader(responseStream!, Encoding.Default))
			{
				var xmlSerializer = new XmlSerializer(typeof (Prisarix.Utils.BugsService.AddFeedback.Envelope));
				var xmlReader = XmlReader.Create(httpResponseStreamReader);
				var result = (Prisarix.Utils.BugsService.AddFeedback.Envelope)xmlSerializer.Deserialize(xmlReader);
				return result.Body.AddFeedbackResponse.AddFeedbackResult;
			}
		}
	}
	#endregion

	#region Private methods
	/// <summary>
	/// Only prepares the request headers. The caller writes exactly requestBody.Length bytes
	/// afterwards.
	/// </summary>
	private static HttpWebRequest NewHttpWebRequest(byte[] requestBody)
	{
		var httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
		httpWebRequest.Method = "POST";
		httpWebRequest.ProtocolVersion = new Version(1, 1);
		// Authority includes a non-default port, for example "host:8080", so the header matches
		// the address actually used.
		httpWebRequest.Host = Host;
		httpWebRequest.ContentType = ContentType;
		httpWebRequest.ContentLength = requestBody.Length;
		return httpWebRequest;
	}
	#endregion
}
