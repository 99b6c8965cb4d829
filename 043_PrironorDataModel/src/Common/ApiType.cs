/*
 * Interface kind backed by char codes, so ApiIns has the integer value 49.
 */
namespace Prironor.DataModel.Common
{
  public enum ApiType
  {
    ApiCommon = '0',//通用接口
    ApiIns = '1'//PBOX接口
  }
}
