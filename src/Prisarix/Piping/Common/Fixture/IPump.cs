/*
 * Declares a pump fixture. Its system head, given head, required flow and safety coefficient can
 * be set, while its required head, actual head and actual flow are read-only.
 */
using System;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Piping.Common.Equipment;

namespace Prisarix.Piping.Common.Fixture
{
    public interface IPump : INetObject, ITbFixture, IDbIdProvider
    {
        double SystemHead { get; set; }

        double GivenHead { get; set; }

        double RequiredFlow { get; set; }

        double RequiredPumpHead { get; }

        double ActualPumpHead { get; }

        double ActualPumpFlow { get; }

        Type UserDbIdType { get; }

        double SafeCoefficient { get; set; }
    }
}
