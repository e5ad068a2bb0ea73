/*
 * Describes a project document that carries title-block stamp text, a Guid, a folder path and two
 * lists of doubles. Because it extends IProjectNamedDocument, every implementation is also a named
 * project document. Each stamp property is a read-write string, and nothing at this level checks
 * its content or length, so any string, including null, can be assigned.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Solution;
// ReSharper disable All

namespace Prisarix.CAE.Project
{
	#region using ...

	using Prisarix.Studio.Solution;

	#endregion

	/// <summary>
	/// КАЕ-проект
	/// </summary>
	public interface ICaeProject : IProjectNamedDocument
	{
		#region ICaeProject Members

		string StampCustomerName { get; set; }

		string StampBuildingAddress { get; set; }

		string StampCustomer { get; set; }

		string StampObjectUsing { get; set; }

		string StampObjectZero { get; set; }

		string StampCustomerAddress { get; set; }

		string StampProjectName { get; set; }

		string StampProjectStage { get; set; }

		string StampProjectCode { get; set; }

		string StampOrganizationName { get; set; }

		string StampOrganizationCode { get; set; }

		string StampDocumentCode { get; set; }

		string StampBasicMark { get; set; }

		string StampAgreementCode { get; set; }

		string StampExDeveloper { get; set; }

		string StampExCheck { get; set; }

		string StampExManager { get; set; }

		string StampExDepManager { get; set; }

		string StampExNControl { get; set; }

		string StampExConfirm { get; set; }

		string StampGIP { get; set; }

		string StampAgreementPosition1 { get; set; }

		string StampAgreementName1 { get; set; }

		string StampAgreementPosition2 { get; set; }

		string StampAgreementName2 { get; set; }

		/// <summary>
		/// Получить папку проекта
		/// </summary>
		/// <returns></returns>
		string GetPath();

		/// <summary>
		/// The project's identifier has a setter, so callers can replace it after the project is
		/// created.
		/// </summary>
		Guid Guid { get; set; }

		/// <summary>
		/// Both lists can be replaced as whole objects and, as List&lt;double&gt;, can also be
		/// changed in place.
		/// </summary>
		List<double> HeightList { get; set; }

		List<double> MountFreqList { get; set; }

		#endregion
	}
}
