/*
 * Subscription key that is a QuoteCode carrying a subscription type and an arbitrary UI target
 * object. Equality and hash code both defer to QuoteCode, so two keys for the same code compare
 * equal and hash alike whatever their SubType or UITarget, which keeps them consistent as
 * dictionary or set keys.
 */
using System;
using System.Runtime.CompilerServices;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    public class SubscribeProductKey : QUABERIX.Common.Models.QuoteCode
    {
        private QUABERIX.Common.Models.SubscribeType subType;
        private System.Object uiTarget;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubscribeProductKey(string prodCode, string hqTypeCode) : base(prodCode, hqTypeCode)
        {
            this.ProdCode = prodCode;
        }
        public QUABERIX.Common.Models.SubscribeType SubType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return subType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { subType = value; }
        }
        public System.Object UITarget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return uiTarget; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { uiTarget = value; }
        }
        /// <summary>
        /// This overload does not override Equals(object); it hands other to the base Equals, so
        /// null handling follows QuoteCode.
        /// </summary>
        public bool Equals(SubscribeProductKey other)
        {
            return base.Equals((object)other);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
