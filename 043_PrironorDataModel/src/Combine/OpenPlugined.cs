/*
 * Holds one integer Id, given through the constructor.
 */
namespace Prironor.DataModel.Combine
{
    public class OpenPlugined
    {
        public OpenPlugined(int id)
        {
            this.Id = id;
        }

        public int Id;
    }
}
