/*
 * Fills a response object from a T2 unpacker. Parser reads the error code, the error text and five
 * data fields, each by a FIX tag constant, into the matching properties. Each read passes a
 * default: an empty string, zero or a space.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp369800: IApiRsp
    {
        /// <summary>
        /// 功能号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { set; get; }

        /// <summary>
        /// 当前经纪人
        /// </summary>
        public string EnOperatorNo { get; set; }
                
        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModelCode { get; set; }
                
        /// <summary>
        /// 模块名称
        /// </summary>
        public string ModelName { get; set; }
                
        /// <summary>
        /// 模块类型
        /// </summary>
        public char PowerType { get; set; }
                
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        
        /// <summary>
        /// Parser does not assign RequestID, so it keeps whatever value the caller set.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error text and error number are read from the same unpacker as the data fields.
            ErrorInfo = unPacker.GetStr(AP4FF.FIX852, "");
            ErrorNo = unPacker.GetInt(AP4FF.FIX832, 0);

            EnOperatorNo = unPacker.GetStr(AP4FF.FIX19998, "");    
                        
            ModelCode = unPacker.GetStr(AP4FF.FIX19934, "");    
                        
            ModelName = unPacker.GetStr(AP4FF.FIX20030, "");    
                        
            // PowerType is a single char, so its default is a space, because a char cannot be
            // empty the way a string can.
            PowerType = unPacker.GetChar(AP4FF.FIX19974, ' ');    
                        
            Remark = unPacker.GetStr(AP4FF.FIX11062, "");    
            
        }
    }       
}
