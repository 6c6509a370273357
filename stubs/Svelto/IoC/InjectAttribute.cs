// Small replacement for Svelto's IoC.InjectAttribute: marks a property that the container fills.
using System;

namespace Svelto.IoC
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InjectAttribute : Attribute
    {
    }
}
