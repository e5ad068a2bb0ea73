namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Тип привязки параметра
    /// </summary>
    public enum ParameterBindingType {
        /// <summary>
        /// Параметр экземпляра
        /// </summary>
        InstanceBinding,

        /// <summary>
        /// Параметр типа
        /// </summary>
        TypeBinding,

        /// <summary>
        /// The same as <see cref="InstanceBinding"/>.
        /// </summary>
        Instance = InstanceBinding,

        /// <summary>
        /// The same as <see cref="TypeBinding"/>.
        /// </summary>
        Type = TypeBinding
    }
}
