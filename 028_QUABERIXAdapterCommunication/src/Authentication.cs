using System.Runtime.CompilerServices;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// Authentication class
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Instance is set once when the type is first used, but its setter is public, so a
        /// replaced instance receives every later SetCredential.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Authentication()

        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
            Instance = new Authentication();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Authentication()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }

        /// <summary>
        /// create or get a instance of singleton class Authentication
        /// </summary>
        public static Authentication Instance { get; set; }

        /// <summary>
        /// is Authenticated?
        /// </summary>
        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// store User Credential
        /// </summary>
        public BusinessCredential Credential { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetCredential(BusinessCredential credential)
        {
            // A null credential clears the flag, and any non-null credential sets it, even one
            // built only from fallback values.
            IsAuthenticated = (credential != null);
            this.Credential = credential;
        }
    }


}
