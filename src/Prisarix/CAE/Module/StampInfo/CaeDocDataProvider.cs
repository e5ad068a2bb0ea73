/*
 * Fills the custom stamp fields of a document with project data. It returns an empty map whenever
 * the document, the current project or the stamp data is unavailable. Otherwise it builds stamp
 * data from the current CAE project and copies 25 of its fields under fixed keys. Document and
 * Variant are set from outside, and Document must be assigned before values can be produced.
 */
using Prisarix.CAE.Project;
using Prisarix.ModuleBase;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.StampInfo;

[Component]
public sealed class CaeDocDataProvider(ICaeApplication caeApplication) : CwComponent, ICaeDocDataProvider, ICustomFieldValuesSource
{
    private readonly ICaeApplication _caeApplication = caeApplication;

    public IStampDocument Document { get; set; }

    #region ICustomFieldValuesSource

    /// <summary>
    /// A new dictionary is built on every call, so callers may change the result freely.
    /// </summary>
    public IDictionary<string, string> GetCustomFieldValues()
    {
        Dictionary<string, string> resultFieldValues = [];
        // An empty map is returned rather than null, so callers can iterate the result without
        // checking.
        if (Document is null)
        {
            return resultFieldValues;
        }

        if (_caeApplication.CurProject is null)
        {
            return resultFieldValues;
        }

        // The current project counts only when its wrapped object is a CaeProject. Any other
        // project type yields no values.
        if (((IObjectProvider<object>)_caeApplication.CurProject).Object is not CaeProject caeProject)
        {
            return resultFieldValues;
        }

        // The document decides how stamp data is created for the project. A null result also
        // yields an empty map.
        IReportStampData reportStampData = Document.CreateStampData(caeProject);
        if (reportStampData is null)
        {
            return resultFieldValues;
        }

        // Each key is a distinct literal, so these Add calls cannot collide on the fresh
        // dictionary. The values are copied exactly as the stamp data holds them.
        resultFieldValues.Add("DEVELOPER", reportStampData.StampExDeveloper);
        resultFieldValues.Add("CHECK", reportStampData.StampExCheck);
        resultFieldValues.Add("CONFIRM", reportStampData.StampExConfirm);
        resultFieldValues.Add("NCONTROL", reportStampData.StampExNControl);
        resultFieldValues.Add("PROJECT_NAME", reportStampData.StampProjectName);
        resultFieldValues.Add("PS", reportStampData.StampProjectStage);
        resultFieldValues.Add("EXECUTOR_NAME", reportStampData.StampOrganizationName);
        resultFieldValues.Add("DOCUMENT_TITLE", reportStampData.DocumentLabel);
        resultFieldValues.Add("DOCUMENT_NUMBER", reportStampData.DocumentCode);
        resultFieldValues.Add("CUSTOMER_NAME", reportStampData.StampCustomerName);
        resultFieldValues.Add("OBJECT_ADDRESS", reportStampData.StampBuildingAddress);
        resultFieldValues.Add("CUSTOMER", reportStampData.StampCustomer);
        resultFieldValues.Add("OBJECT_USING", reportStampData.StampObjectUsing);
        resultFieldValues.Add("OBJECT_ZERO", reportStampData.StampObjectZero);
        resultFieldValues.Add("CUSTOMER_ADDRESS", reportStampData.StampCustomerAddress);
        resultFieldValues.Add("DOCUMENT_PAGE", reportStampData.PageNumber);
        resultFieldValues.Add("BASIC_MARK", reportStampData.StampBasicMark);
        resultFieldValues.Add("AGREEMENT_CODE", reportStampData.StampAgreementCode);
        resultFieldValues.Add("GROUP_MNG", reportStampData.StampExManager);
        resultFieldValues.Add("DEP_MNG", reportStampData.StampExDepManager);
        resultFieldValues.Add("GIP", reportStampData.StampGIP);
        resultFieldValues.Add("A_NAME_1", reportStampData.StampAgreementName1);
        resultFieldValues.Add("A_NAME_2", reportStampData.StampAgreementName2);
        resultFieldValues.Add("A_POS_1", reportStampData.StampAgreementPosition1);
        resultFieldValues.Add("A_POS_2", reportStampData.StampAgreementPosition2);

        return resultFieldValues;
    }

    #endregion

    /// <summary>
    /// Selects which stamp layout applies. This class only stores it for other code to read.
    /// </summary>
    public ICaeDocDataProvider.StampVariant Variant { get; set; }
}
