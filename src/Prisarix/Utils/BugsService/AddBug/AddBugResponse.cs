/*
 * An XML-serialization type for the AddBugResponse element inside the SOAP reply body, which
 * carries the service's boolean result.
 */
using System;

namespace Prisarix.Utils.BugsService.AddBug
{
#pragma warning disable IDE1006 // Стили именования
	using System.Xml.Serialization;

	/// <summary>
	/// The XmlType and XmlRoot namespace must match the one the service uses in its reply.
	/// Otherwise the element is not bound and AddBugResult keeps its default of false.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://microsoft.com/webservices/")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://microsoft.com/webservices/", IsNullable=false)]
	public class AddBugResponse {
#pragma warning restore IDE1006 // Стили именования
		
		private bool addBugResultField;
		
		public bool AddBugResult {
			get {
				return this.addBugResultField;
			}
			set {
				this.addBugResultField = value;
			}
		}
	}
}
