/*
 * Opens TechnicalEquip objects for a generic object-opening mechanism: CanShow accepts only that
 * type, Show passes the item and its LoadCategory to the tech-task service, and GetObjectText
 * returns its NameTe as display text.
 */
using Prisarix.Utils;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.Common;
using Prisarix.Reflection;
using JetBrains.Annotations;

namespace Prisarix.Electrica.TechTask
{
    [ComponentAttribute]
    public class TechnicalEquipObjectOpener : IDbObjectOpener
    {
        private readonly ITechTaskServiceR2 _techTaskServiceR2;
        
        public int Priority { get; } = 1;

        public TechnicalEquipObjectOpener(ITechTaskServiceR2 techTaskServiceR2)
        {
            // A null service is rejected here, so Show never has to check it.
            Guard.ThrowIf.Argument.IsNull(techTaskServiceR2, nameof(techTaskServiceR2));
            _techTaskServiceR2 = techTaskServiceR2;
        }

        public void Show(object o)
        {
            // Other types are silently ignored, matching CanShow returning false for them.
            if (o is not TechnicalEquip te) return;
            _techTaskServiceR2.SelectTechnicalEquip(te.LoadCategory, te);
        }

        public bool CanShow(object o)
        {
            return o is TechnicalEquip;
        }

        public string GetObjectText(object o)
        {
            if (o is TechnicalEquip te)
            {
                return te.NameTe;
            }

            // Anything that is not TechnicalEquip, including null, yields an empty string.
            return string.Empty;
        }
    }
}
