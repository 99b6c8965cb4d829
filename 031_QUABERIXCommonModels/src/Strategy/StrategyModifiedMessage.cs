/*
 * Describes a strategy change as a message type plus an optional strategy name.
 */
namespace QUABERIX.Common.Models.Strategy
{
   public  class StrategyModifiedMessage
    {
       /// <summary>
       /// With this constructor, StrategyName stays null until it is assigned through its property.
       /// </summary>
       public StrategyModifiedMessage(StrategyModifyMessageType type)
       {
           MessageType = type;
       }

       public StrategyModifiedMessage(string name, StrategyModifyMessageType type)
       {
           MessageType = type;
           StrategyName = name;
       }

       public StrategyModifyMessageType MessageType { get; set; }
       public string StrategyName { get; set; }
    }
}
