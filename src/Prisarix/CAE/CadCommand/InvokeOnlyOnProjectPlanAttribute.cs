/*
 * Class marker; InvokeOnlyOnProjectPlanChecker allows marked commands only on a project page.
 */
using System;

namespace Prisarix.CAE.CadCommand;

[AttributeUsage(AttributeTargets.Class)]
public sealed class InvokeOnlyOnProjectPlanAttribute : Attribute
{
}
