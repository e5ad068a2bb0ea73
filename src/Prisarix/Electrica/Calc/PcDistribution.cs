/*
 * Groups consumers under one tree node of a power-calculation result. Consumers are kept unique by
 * ConsumerId. The node is shown only when it holds children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Calc
{
    public sealed class PcDistribution : PcResult
    {
        public PcDistribution()
        {
            Text = WireCommonLocalizationDictionary.PC_Distribution.GetLocalizedString();
        }

        public void AddConsumer(IConsumerData consumerData)
        {
            // Scans the existing children on every call. A consumer whose ConsumerId is already
            // present is dropped silently, so the first instance added wins.
            if (Children.OfType<IConsumerData>().All(cons => cons.ConsumerId != consumerData.ConsumerId))
            {
                Children.Add(consumerData);
            }
        }

        /// <summary>
        /// An empty distribution stays hidden in the tree. Adding one consumer makes it visible.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                if (Children.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                // A new single-item list is built on each read.
                return new List<Enum>()
                {
                    ObjectLib.WireCommon.Db.Images.TS_ConsumerType_7
                };
            }
        }
    }
}
