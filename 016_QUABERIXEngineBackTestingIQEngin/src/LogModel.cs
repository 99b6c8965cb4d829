/*
 * Holds one log entry read by Json.NET from the "level" and "msg" keys, and turns it into a
 * message whose kind depends on the level.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class LogModel:IMessageProvider
    {
        [JsonProperty("level")]
        public LogLevel Level { get; set; }

        [JsonProperty("msg")]
        public string Message { get; set; }

        public IMessage GetMessage()
        {
            // DEBUG gives a DebugMessage, ERROR and CRITICAL both give an ErrorMessage, and any
            // other level gives a LogMessage. Each text is the level's ToString, a colon and the
            // message: level ERROR with "x" gives "ERROR:x".
            switch(Level)
            {
                case LogLevel.DEBUG:
                    return new DebugMessage { Message = Level.ToString() + ":" + Message };
                case LogLevel.ERROR:
                case LogLevel.CRITICAL:
                    return new ErrorMessage { Message = Level.ToString() + ":" + Message };
                default:
                    return new LogMessage { Message = Level.ToString() + ":" + Message };

            }
        }
    }
}
