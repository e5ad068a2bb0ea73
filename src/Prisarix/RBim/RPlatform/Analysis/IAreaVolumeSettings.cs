namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Настройки анализа свойств помещений.
    /// </summary>
    public interface IAreaVolumeSettings {
        /// <summary>
        /// Признак вычисления объемов помещений.
        /// </summary>
        bool ComputeVolumes {
            // A plain read-write flag with no stated default.
            get;
            set;
        }
    }
}
