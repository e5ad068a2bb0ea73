/*
 * Builds the TEP tree group with five category nodes as its children. It also gathers the consumer
 * data placed directly under those categories.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Electrica.Calc;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using Prisarix.Electrica.Calc.Localization;

namespace Prisarix.Electrica
{
    public class TepGroup : PcGroup
    {
        public SgFirstCategory FirstCategory { get; set; } = new SgFirstCategory();

        public SgSecondCategory SecondCategory { get; set; } = new SgSecondCategory();

        public SgThirdCategory ThirdCategory { get; set; } = new SgThirdCategory();

        public SgForthCategory ForthCategory { get; set; } = new SgForthCategory();

        public SgLightCategory LightCategory { get; set; } = new SgLightCategory();

        public TepGroup()
        {
            Text = ElectricaCalcLocalizationDictionary.ТЭП.GetLocalizedString();

            // Children receives the objects created by the property initializers; assigning a
            // category property later changes what Consumers reads but not what Children holds.
            Children.Add(FirstCategory);
            Children.Add(SecondCategory);
            Children.Add(ThirdCategory);
            Children.Add(ForthCategory);
            Children.Add(LightCategory);
        }

        public List<ElConsumerData> Consumers
        {
            get
            {
                // A new list is built on every get, in category order from first to light, and
                // only direct ElConsumerData children are included.
                List<ElConsumerData> list = new List<ElConsumerData>();

                list.AddRange(FirstCategory.Children.OfType<ElConsumerData>());
                list.AddRange(SecondCategory.Children.OfType<ElConsumerData>());
                list.AddRange(ThirdCategory.Children.OfType<ElConsumerData>());
                list.AddRange(ForthCategory.Children.OfType<ElConsumerData>());
                list.AddRange(LightCategory.Children.OfType<ElConsumerData>());

                return list;
            }
        }

        public override bool IsVisible
        {
            get
            {
                // Visible when at least one GxScope child has any children; children that are not
                // GxScope are ignored.
                return Children.OfType<GxScope>().Any(scope => scope.Children.Count > 0);
            }
        }
    }
}
