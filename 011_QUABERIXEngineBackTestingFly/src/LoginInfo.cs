/*
 * Holds an operator name and a username, each tagged with a matching PyProperty key.
 */
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
    public class LoginInfo
    {
        [PyProperty("operator_name")]
        public string OperatorName { get; set; }

        [PyProperty("username")]
        public string Username { get; set; }
    }
}
