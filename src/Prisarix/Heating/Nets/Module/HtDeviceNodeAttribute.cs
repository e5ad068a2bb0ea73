/*
 * Memberless marker attribute; any meaning comes from code that looks for it.
 */
using System;

namespace Prisarix.Heating.Nets.Module
{
    public sealed class HtDeviceNodeAttribute : Attribute
    {
        
    }
}
