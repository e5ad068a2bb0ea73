/*
 * Water system settings limited to heating system types.
 */
namespace Prisarix.Piping.Common.WaterSystems
{
    using System.Collections.Generic;
    using Prisarix.Piping.Common.Base;

    public class HtSystemSetting : WaterSystemSettings
    {

        /// <summary>
        /// Builds a new list of the five heating net types on each call.
        /// </summary>
        protected override List<TbNetType> GetPossibleSystemTypes() =>
            new()
            {
                TbNetType.Heat,
                TbNetType.HeatFead,
                TbNetType.HeatReturn,
                TbNetType.HeatFeedTech,
                TbNetType.HeatReturnTech
            };
        public override string SpecPartName { get; set; }
    }
}
