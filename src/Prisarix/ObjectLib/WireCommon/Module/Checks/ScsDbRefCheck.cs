/*
 * Reports nodes that should reference a database entry but have an empty reference. The filters
 * for each node run in sequence. It must implement IRefToDb with a non-null RefToDb. It must not
 * be exactly an ScsCanal or any ScsTrace. It must be a specification object with IsSpec set, must
 * not be INotRequiredDbSpecificationObject, and must not opt out through IsDoCheckOnDbRef. A node
 * that passes and has an empty reference counts as an error, any other that passes as a success,
 * and OnCheckEnd runs once after the loop.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Model.BoM;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    public class ScsDbRefCheck : CaeBaseCheck
    {
        public ScsDbRefCheck(IAcadNet net) : base(net)
        {
            Text = WireCommonLocalizationDictionary.WcScsDbRefCheck.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.WcScsDbRefCheckCaption.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (var node in AcadNet.Nodes)
            {
                var db = node as IRefToDb;
                if (db?.RefToDb != null)
                {
                    // GetType compares the exact runtime type, so classes derived from ScsCanal
                    // still pass this filter, while ScsTrace is excluded together with all its
                    // subclasses.
                    if (db.GetType() != typeof(ScsCanal) && !(node is ScsTrace))
                    {
                        if (node is IDbSpecificationObject spObj && spObj.IsSpec &&
                            !(node is INotRequiredDbSpecificationObject))
                        {
                            // Nodes that do not implement IDontUseMeInSpecification fall back to
                            // true and are checked.
                            if (
                                ((node as Prisarix.CAE.Model.BoM.IDontUseMeInSpecification)?.IsDoCheckOnDbRef ?? true))
                            {
                                if (db.IsEmptyDbRef())
                                {
                                    // An empty reference on a node that is not an IAcadObject adds
                                    // to neither the error nor the success counter.
                                    if (node is IAcadObject)
                                    {
                                        var message = string.Format(WireCommonLocalizationDictionary.WcScsDbRefCheckErrorMessage.GetLocalizedString(),
                                                                    (node as IAcadObject).TitleName);

                                        var error = new CaeCheckErrorObj(message);
                                        error.AddErrorObj(node as IAcadObject);
                                        ErrorList.Add(error);

                                        CountErrorObject++;
                                    }
                                }
                                else
                                {
                                    CountSuccObject++;
                                }
                            }
                        }
                    }
                }
            }
            OnCheckEnd();
        }
        
        
        /// <summary>
        /// Empty hook called after every node has been processed, so a derived check can act on the
        /// final ErrorList and counters.
        /// </summary>
        protected virtual void OnCheckEnd()
        { }
    }
}
