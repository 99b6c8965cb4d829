/*
 * Holds one closed flag, which stays false until a caller sets it.
 */
namespace Prironor.DataModel.Common
{
    public class CLoseMsg
    {
        public bool IsClosed = false;
        public CLoseMsg()
        {
        }
    }
}
