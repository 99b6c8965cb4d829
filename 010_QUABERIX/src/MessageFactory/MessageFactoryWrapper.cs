/*
 * Thin pass-through over the native message factory. GetESBMsg wraps the produced message in a
 * HsCommMessage. Every lookup method forwards its ids and template id unchanged and returns the
 * native answer as is.
 */
using System.Runtime.CompilerServices;

namespace MessageFactory
{
    internal class MessageFactoryWrapper : Alnonex.H5.SDK.IHsComMessageFactory
    {
        private h5sdkCSharp.CH5IHsComMessageFactory nativeFactory;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MessageFactoryWrapper(h5sdkCSharp.CH5IHsComMessageFactory factory)
        {

            nativeFactory = factory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.H5.SDK.IHsCommMessage GetESBMsg()
        {
            // Returns null rather than an empty wrapper when the native factory produces no
            // message.
            h5sdkCSharp.CH5IHsCommMessage message = nativeFactory.GetESBMsg();
            if ((object)message != null)
            {
                return new Alnonex.H5.SDK.HsCommMessage(message);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFieldNameByID(int fieldId, int templateId)
        {
            return nativeFactory.GetFieldNameByID(fieldId, templateId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFieldIDByName(string fieldName, int templateId)
        {
            return nativeFactory.GetFieldIDByName(fieldName, templateId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFieldType(int fieldId, int templateId)
        {
            return nativeFactory.GetFieldType(fieldId, templateId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetElementType(int fieldId, int elementIndex, int templateId)
        {
            return nativeFactory.GetElementType(fieldId, elementIndex, templateId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFuncNameByID(int functionId, int bizId, int templateId)
        {
            return nativeFactory.GetFuncNameByID(functionId, bizId, templateId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFuncNote(int functionId, int bizId, int templateId)
        {
            return nativeFactory.GetFuncNote(functionId, bizId, templateId);
        }
    }
}
