using System.Runtime.CompilerServices;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// Business permission
    /// </summary>
    public class BusinessPermission
    {
        /// <summary>
        /// ZALMERELService.GetCredential builds these from a "menu:function" property name, with
        /// Value holding the property value as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BusinessPermission()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }
        /// <summary>
        /// Menu name
        /// </summary>
        public string Menu { get; set; }

        /// <summary>
        /// Function name
        /// </summary>
        public string Function { get; set; }

        /// <summary>
        /// Permission value
        /// </summary>
        public string Value { get; set; }
    }

}
