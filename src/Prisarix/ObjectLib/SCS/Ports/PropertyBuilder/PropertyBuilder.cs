/*
 * Builds display text for ports from localized templates that each take one owner title name. Each
 * nested builder keeps the object it was given, and its Text getter formats the text again on
 * every read, so the result follows later changes to that object. The builders differ only in
 * which object supplies the title and which template is used.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Ports.PropertyBuilder
{
    public class PropertyBuilder
    {
        /// <summary>
        /// Takes the title from the owner of the object's master, so the text describes the other
        /// side of the connection.
        /// </summary>
        public sealed class StartNewPlintByCableThereText : ITextPropertyBuilder
        {
            private readonly IAcadMasterSlaveObject _object;

            public StartNewPlintByCableThereText(IAcadMasterSlaveObject acadObject)
            {
                _object = acadObject;
            }

            public string Text
            {
                get
                {
                    // With no master, the template is still formatted, using an empty string in
                    // place of the title, rather than returning nothing.
                    var otherSideShellName = string.Empty;
                    var masterPlint = _object.Master;

                    if (masterPlint != null)
                    {
                        otherSideShellName = masterPlint.MainAcadNodeOwner.TitleName;
                    }

                    return 
                            string.Format(
                            ObjectLibScsLocalizationDictionary.UsingByWire.GetLocalizedString(),
                            otherSideShellName);
                }
            }
        }

        /// <summary>
        /// Uses the same UsingByWire template as StartNewPlintByCableThereText, but fills it with
        /// the title of this object's own owner instead of the master's.
        /// </summary>
        public sealed class StartNewPlintByCableThisText : ITextPropertyBuilder
        {
            private readonly IAcadObject _object;

            public StartNewPlintByCableThisText(IAcadObject acadObject)
            {
                _object = acadObject;
            }

            public string Text
            {
                get
                {
                    return
                            string.Format(
                            ObjectLibScsLocalizationDictionary.UsingByWire.GetLocalizedString(),
                            _object.MainAcadNodeOwner.TitleName);
                }
            }
        }

        /// <summary>
        /// Same shape as StartNewPlintByCableThisText, but formats the UsingWiresText template.
        /// </summary>
        public sealed class UsingPlintsText : ITextPropertyBuilder
        {
            private readonly IAcadObject _object;

            public UsingPlintsText(IAcadObject acadObject)
            {
                _object = acadObject;
            }

            public string Text
            {
                get
                {
                    return
                            string.Format(
                            ObjectLibScsLocalizationDictionary.UsingWiresText.GetLocalizedString(),
                            _object.MainAcadNodeOwner.TitleName);
                }
            }
        }
    }
}
