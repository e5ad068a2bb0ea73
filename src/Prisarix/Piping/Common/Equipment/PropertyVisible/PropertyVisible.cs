/*
 * Visibility filters for IFilterPropertyProvider, each wrapping one source that is passed to
 * ThrowIf when constructed and re-read on every Visible query. ConsumerIsDbIdProvider mirrors the
 * consumer's IsDbIdProvider flag. The two resistance filters test the same
 * IResistanceTypeAndIsEnableProvider. The first requires only the Variable resistance type, and
 * the second also requires IsEnable.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Equipment.PropertyVisible;

public class PropertyVisible
{
    public sealed class ConsumerIsDbIdProvider : IFilterPropertyProvider
    {
        private readonly ITbVerticalPipeConsumer _consumer;

        public ConsumerIsDbIdProvider(ITbVerticalPipeConsumer consumer)
        {
            ThrowIf.Argument.IsNull(consumer, nameof(consumer));

            _consumer = consumer;
        }

        public bool Visible
        {
            // Read live on each call, so changing the consumer's flag changes visibility without
            // rebuilding this filter.
            get { return _consumer.IsDbIdProvider; }
        }
    }

    public sealed class ResistanceTypeIsVariable : IFilterPropertyProvider
    {
        private readonly IResistanceTypeAndIsEnableProvider _resistanceTypeAndIsEnableProvider;

        public ResistanceTypeIsVariable(IResistanceTypeAndIsEnableProvider resistanceTypeAndIsEnableProvider)
        {
            ThrowIf.Argument.IsNull(resistanceTypeAndIsEnableProvider, nameof(resistanceTypeAndIsEnableProvider));

            _resistanceTypeAndIsEnableProvider = resistanceTypeAndIsEnableProvider;
        }

        public bool Visible
        {
            // Any other LocalResistanceType hides the property, and IsEnable is not consulted
            // here, unlike ResistanceTypeIsVariableAndIsEnable.
            get { return _resistanceTypeAndIsEnableProvider.ResistanceType == LocalResistanceType.Variable; }
        }
    }

    public sealed class ResistanceTypeIsVariableAndIsEnable : IFilterPropertyProvider
    {
        private readonly IResistanceTypeAndIsEnableProvider _resistanceTypeAndIsEnableProvider;

        public ResistanceTypeIsVariableAndIsEnable(IResistanceTypeAndIsEnableProvider resistanceTypeAndIsEnableProvider)
        {
            ThrowIf.Argument.IsNull(resistanceTypeAndIsEnableProvider, nameof(resistanceTypeAndIsEnableProvider));

            _resistanceTypeAndIsEnableProvider = resistanceTypeAndIsEnableProvider;
        }

        public bool Visible
        {
            get
            {
                IResistanceTypeAndIsEnableProvider provider = _resistanceTypeAndIsEnableProvider;

                // All three conditions must hold and are checked left to right, so IsEnable is
                // read only when the resistance type is Variable.
                return provider != null && provider.ResistanceType == LocalResistanceType.Variable && provider.IsEnable;
            }
        }
    }
}
