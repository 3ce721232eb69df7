/*
 * Defines a marker attribute with no members that the compiler allows only on properties.
 */
using System;

namespace DentistRepository.Model.DataAnotation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NotMappedAttribute : System.Attribute
    {
        public NotMappedAttribute() { }
    }

}
