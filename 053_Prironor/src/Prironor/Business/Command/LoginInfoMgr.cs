using Prironor.Common.Utilities;
using Prironor.DataModel.BusinessException;

namespace Prironor.Business.Command
{
    /// <summary>
    /// 业务提示文字: the text of a business code, looked up under the code's name.
    /// </summary>
    public static class LoginInfoMgr
    {
        public static string GetLanguageInfo(BusinessCode code)
        {
            return ResourceUtility.LoadString(code.ToString());
        }
    }
}
