/*
 * Plain pair of an integer flag and an exchange type string.
 */
namespace Prironor.DataModel.Combine
{
    public class SubedHQClass
    {
        public int Flag;
        public string ExchangeType;
    }
}
