/*
 * Memberless marker attribute that can be applied only to properties.
 */
using System;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class SerializeAttribute : Attribute { }
