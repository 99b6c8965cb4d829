/*
 * Message pairing an action string and a boolean result with one strategy model.
 */
namespace QUABERIX.Common.Models
{
    public class RemoteStrategyMessage
    {
        public string Action { get; set; }

        public bool Result { get; set; }

        public RemoteStrategyModel Strategy { get; set; }
    }
}
