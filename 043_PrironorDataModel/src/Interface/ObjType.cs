/*
 * Record-kind codes for stored user data, each assigned explicitly. Codes 7, 8 and 15 are skipped.
 * TradeCmd at 18 opens a contiguous run through TradeCmdPositionDetail at 25, so adding a kind
 * means choosing an unused code rather than relying on declaration order.
 */
namespace Prironor.DataModel.Interface
{
  /// <summary>
  /// ===============================================================
  /// 用户数据类型
  /// </summary>
  public enum ObjType
  {
    定标 = 0,
    组合指令 = 1,
    组合 = 2,
    自选 = 3,
    组合模板 = 4,
    组合调仓 = 5,
    交易指令 = 6, // 代码

    数据清算 = 9,
    证券合约 = 10,
    期货合约 = 11,
    产品信息 = 12,
    账户产品 = 13,
    资金账户 = 14, // 代码
    条件单 = 16,
    自由组合 = 17,

    //一下都是生成交易指令的存储方式
    TradeCmd = 18,
    TradeCmdLastSequence = 19,
    TradeCmdEntrust = 20,
    TradeCmdLegEntrust = 21,
    UserCombProductSort = 22,
    UserCombCodeSort = 23,
    TradeCmdPosition = 24,
    TradeCmdPositionDetail = 25
  }
}
