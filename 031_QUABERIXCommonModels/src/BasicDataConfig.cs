/*
 * Serializable settings holder that stores two BasicDataType values, one general and one used for
 * the keyboard wizard. It has no logic beyond storing and returning them.
 */
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
   /// <summary>
   /// Serializable marks the private fields for runtime serialization, so renaming them changes the
   /// serialized form.
   /// </summary>
   [Serializable]
   public  class BasicDataConfig
    {
        private BasicDataType _basicDataType;
        public BasicDataType BasicDataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _basicDataType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _basicDataType = value; }
        }
        private BasicDataType _keyboardWizardDataType;
        public BasicDataType KeyboardWizardDataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _keyboardWizardDataType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _keyboardWizardDataType = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicDataConfig()
        {
        }
    }
}
