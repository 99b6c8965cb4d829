/*
 * Wraps a native answer batch, exposing its message count and each message as an HsCommMessage;
 * Dispose releases the native batch once and clears the handle.
 */
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class AnsBatch : SDK.IAnsBatch
    {
        private CH5AnsBatch _self;
        public AnsBatch(CH5AnsBatch self)
        {
            _self = self;
            
        }

        public int MessageCount
        {
            // Returns -1 after Dispose, so callers can tell a released batch from an empty one,
            // which reports 0.
            get { return (_self == null) ? -1 : _self.GetMessageCount(); }
        }

        public IHsCommMessage GetMessage(int index)
        {
            if (_self != null)
            {
                var msg = _self.GetMessage(index);
                if (msg != null)
                {
                    return new HsCommMessage(msg);
                }
            }
            return null;
        }

        public void Dispose()
        {
            if (_self != null)
            {
                _self.Release();
                _self = null;
            }
        }
    }
}
