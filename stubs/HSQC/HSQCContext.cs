// Stands in for the HSQC option component library: the shared context of the components.
using HSQC.DataCenter;

namespace HSQC
{
    public static class HSQCContext
    {
        /// <summary>Entrust data shared by every component of the process.</summary>
        public static EntrustDataCenter EntrustData { get; } = new EntrustDataCenter();
    }
}
