/*
 * Tags a single property with a RiskIndexType, readable through Value. The field defaults to All,
 * but the only constructor always overwrites it.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Runtime.InteropServices;

    [AttributeUsage(AttributeTargets.Property, Inherited=false), ComVisible(true), Serializable]
    public sealed class RiskIndexAttribute : Attribute
    {
        internal RiskIndexType _Type = RiskIndexType.All;

        public RiskIndexAttribute(RiskIndexType type)
        {
            this._Type = type;
        }

        public RiskIndexType Value
        {
            get
            {
                return this._Type;
            }
        }
    }
}
