/*
 * Wraps a native message factory. GetESBMsg wraps the native factory's message as HsCommMessage,
 * or returns null when it gives none, and the other methods pass field and function lookups
 * straight through by ID, name, type and business module.
 */
using System;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    internal class HsComMessageFactory : IHsComMessageFactory
    {
        private CH5IHsComMessageFactory _mgrComMessageFactory;

        internal HsComMessageFactory(CH5IHsComMessageFactory mgrComMessageFactory)
        {
            _mgrComMessageFactory = mgrComMessageFactory;
        }

        public IHsCommMessage GetESBMsg()
        {
            CH5IHsCommMessage mgrComMessage = _mgrComMessageFactory.GetESBMsg();
            return (null != mgrComMessage) ? new HsCommMessage(mgrComMessage) : null;
        }

        public String GetFieldNameByID(Int32 fieldID, Int32 bizModulID)
        {
            // The argument order varies: GetFieldType and GetElementType take the module ID first,
            // while the name and ID lookups take it last.
            return _mgrComMessageFactory.GetFieldNameByID(fieldID, bizModulID);
        }

        public Int32 GetFieldIDByName(String fieldName, Int32 bizModulID)
        {
            return _mgrComMessageFactory.GetFieldIDByName(fieldName, bizModulID);
        }

        public Int32 GetFieldType(Int32 bizModulID, Int32 tagID)
        {
            return _mgrComMessageFactory.GetFieldType(bizModulID, tagID);
        }

        public Int32 GetElementType(Int32 bizModulID, Int32 tagID, Int32 index)
        {
            return _mgrComMessageFactory.GetElementType(bizModulID, tagID, index);
        }

        public String GetFuncNameByID(Int32 funcId, Int32 packetType, Int32 bizModulID)
        {
            return _mgrComMessageFactory.GetFuncNameByID(funcId, packetType, bizModulID);
        }

        public String GetFuncNote(Int32 funcId, Int32 packetType, Int32 bizModulID)
        {
            return _mgrComMessageFactory.GetFuncNote(funcId, packetType, bizModulID);
        }
    }
}
