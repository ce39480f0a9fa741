/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;

namespace QUARENEX.Models
{
    [AttributeUsage (AttributeTargets.Property)]
    public class PreloadAttribute : Attribute
    {
    }
}
