namespace Prisarix.Piping.Common.JointTools.ReadOnlyProperty
{
    using ConfigModel;

    using Kit.Reflection;

    using PipingDB.Fittings.Joints;

    /// <summary>
    ///  Класс для видимости и невидимости полей выравнивания.
    /// </summary>
    public class PropertyVisible
    {
        /// <summary>
        ///  Класс Видилости/невидимости свойств выравнивания в зависимости от типа стыковки.
        /// </summary>
        public sealed class IsJoinMethodTypeEqualJoin<T> : IFilterPropertyProvider
            where T : JointFittingBranches
        {
            readonly PipeJointFittingBaseItem<T> _jointFittingItem;

            /// <summary>
            /// Класс Видилости/невидимости свойств выравнивания в зависимости от типа стыковки.
            /// </summary>
            public IsJoinMethodTypeEqualJoin(PipeJointFittingBaseItem<T> jointFittingItem)
            {
                // The field is assigned before the null check, so a null argument still throws but
                // never reaches Visible.
                _jointFittingItem = jointFittingItem;
                Guard.ThrowIf.Argument.IsNull(jointFittingItem, nameof(jointFittingItem));
            }

            /// <inheritdoc/>
            public bool Visible => _jointFittingItem.JoinMethod == JoinMethodType.Join;
        }
    }
}
