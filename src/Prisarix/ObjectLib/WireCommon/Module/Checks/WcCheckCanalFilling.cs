/*
 * Flags every ScsCanal in the net whose Filling exceeds 100, adding one error per overfilled canal
 * and counting every other canal as a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    public sealed class WcCheckCanalFilling : CaeBaseCheck
    {
        public WcCheckCanalFilling(IAcadNet net) : base(net)
        {
            Text = WireCommonLocalizationDictionary.WcCheckCanalFilling.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.WcCheckCanalFillingCaption.GetLocalizedString();
        }

        protected override void Check()
        {
            var canals = AcadNet.GetNodes<ScsCanal>();

            foreach (var canal in canals)
            {
                // The limit is exclusive: a Filling of exactly 100 counts as a success, while
                // 100.5 becomes an error.
                if (canal.Filling > 100)
                {
                    var message = string.Format(WireCommonLocalizationDictionary.CheckCanalFillngErrorMessage.GetLocalizedString(), canal.TitleName);

                    var error = new CaeCheckErrorObj(message);
                    // The error is attached to the canal's ParentObject rather than to the canal
                    // node itself.
                    error.AddErrorObj(canal.ParentObject);
                    ErrorList.Add(error);

                    CountErrorObject++;
                }
                else
                {
                    CountSuccObject++;
                }
            }
        }
    }
}
