/*
 * Static helpers that build order entry and withdrawal requests for chart trading and send them
 * through the ClientService singleton. The user base is fetched lazily into a static field and
 * reused by every method. GetKAmount fills a default amount and open/close flag from the current
 * holds; EntrustKTrade then copies the order data into a ReqEntrustField, records it in dic under
 * its reference, and submits it. CancelOrderSA also records in dic before withdrawing, and
 * IsNeedFetchOrder reports whether a reference was recorded this way. KEntrustData is the bindable
 * order data the dialog edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using Prironor.Log;

using Prironor.Common.Utilities;

using Prironor.Business.Core.Services;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.KLines;

namespace Prironor.Plugin.KLines
{
  public static class KCoreModel
  {
      /// <summary>
      /// 持仓数量
      /// </summary>
      /// <param name="code"></param>
      /// <param name="bs"></param>
      /// <returns></returns>
      static List<RspQryHold> holds = null;
      /// <summary>
      /// Filled by GetUserBase on first use; once non-null it is not re-read by these methods.
      /// </summary>
      static UserBase userBase = null;
      static void GetUserBase()
      {
          userBase=ClientService.GetInstance().CurUserBase;
      }
      /// <summary>
      /// Re-queries the hold list on every call and overwrites the static holds field. With bs left
      /// at ' ', it matches on code only; otherwise it matches code and direction. It returns null
      /// when the list is null or nothing matches. If no user base is available, accountId stays ""
      /// and the per-user query is made with a null user base.
      /// </summary>
      public static RspQryHold GetHoldNum(string code, char bs = ' ')
      {
          var accountId="";
          if (userBase == null)
          {
              GetUserBase();
          }
          if (userBase != null)
          {
              accountId = userBase.AccountID;
          }
          // Account "888" queries all holds instead of the per-user holds.
          if (accountId == "888")
          {
              holds = ClientService.GetInstance().GetAllHolds("");
          }
          else
          {
              holds = ClientService.GetInstance().GetHoldByUserBase(userBase, "");
          }
          if (holds == null)
              return null;
          RspQryHold rspQryHold = null;
          if (bs == ' ')
          {
              rspQryHold = holds.Find(o => o.EntrustCode == code);

          }
          else
          {
              rspQryHold = holds.Find(o => o.EntrustCode == code && o.EntrustBs == bs);
          }
          return rspQryHold;
      }
      /// <summary>
      /// Exchange types containing 'F' get 1 as the amount plus an open/close flag from the hold;
      /// all others get 100 and keep their flag. No hold gives '1'. Where close-today is supported,
      /// CurrentAmount &gt; 0 gives '4', otherwise EnableAmount &gt; 0 gives '2', else '1'.
      /// Example: CurrentAmount 0 and EnableAmount 3 give '2'. KDataConvert shows '1', '2' and '4'
      /// as 开仓, 平仓 and 平今仓.
      /// </summary>
      internal static void GetKAmount(KEntrustData data)
      {
          if (data.ExchangType.Contains('F'))
          {
              data.EntrustAmount = 1;
              // The hold is looked up with the order's own direction, so only a hold in that
              // direction affects the flag.
              RspQryHold holdNum = GetHoldNum(data.EntrustCode, data.EntrustBs);
              if (holdNum == null)
              {
                  data.EntrustKp = '1';
              }
              else
              {
                  if (Prironor.Common.Extend.ExchangeConvert.IsSupportCloseToday(data.ExchangType))
                  {
                      if (holdNum.CurrentAmount > 0)
                      { data.EntrustKp = '4'; }
                      else
                          if (holdNum.EnableAmount > 0)
                          { data.EntrustKp = '2'; }
                          else
                              data.EntrustKp = '1';
                  }
                  else
                  {
                      if (holdNum.EnableAmount > 0)
                      { data.EntrustKp = '2'; }
                      else
                          data.EntrustKp = '1';
                  }
              }
          }
          else
          { data.EntrustAmount = 100; }
      }
      /// <summary>
      /// 当日委托
      /// </summary>
      static List<RspQryOrder> orders = null;
      /// <summary>
      /// Uses the same account rule as GetHoldNum, overwrites the static orders field and returns
      /// it, which may be null.
      /// </summary>
      internal static List<RspQryOrder> GetCurOrder()
      {
          var accountId = "";
          if (userBase == null)
          {
              GetUserBase();
          }
          if (userBase != null)
          {
              accountId = userBase.AccountID;
          }
          if (accountId == "888")
          {
              orders = ClientService.GetInstance().GetAllOrders("");
          }
          else
          {
              orders = ClientService.GetInstance().GetOrderByUserBase(userBase, "");
          }
          return orders;
      }
      /// <summary>
      /// k线图委托
      /// </summary>
      /// <param name="data"></param>
      internal static void EntrustKTrade(KEntrustData data)
      {

          // Orders not sent from the confirmation dialog get their amount and flag recomputed
          // here. Confirmed orders keep the values the user saw and may have edited.
          if (!data.isSure)
          { GetKAmount(data); }
          ReqEntrustField field = new ReqEntrustField();        
          if (userBase == null)
          {
              GetUserBase();
          }
          if (userBase == null)
          {
              MessageBox.Show(ResourceUtility.LoadString("KLine_Entrust_LoginFailure"));
              return;
          }
          field.BranchNo = userBase.BranchNo;
          field.EntrustAmount = data.EntrustAmount;
          field.EntrustBs = data.EntrustBs;
          field.EntrustCode = data.EntrustCode;
          field.ExchangeType = data.ExchangType;
          field.EntrustKp = data.EntrustKp;
          field.EntrustPrice = data.EntrustPrice;
          field.FundAccount = ClientService.GetInstance().CurOperatorNo;
          field.OpBranchNo = userBase.OpBranchNo;
          field.OpEntrustWay = userBase.OpEntrustWay;
          field.OperatorNo = ClientService.GetInstance().CurOperatorNo;
          field.Password = userBase.Password;
          field.EntrustReference = data.Refex;
          // Recorded before submission, so a response carrying this reference is already known to
          // IsNeedFetchOrder. Reusing a reference overwrites the earlier entry.
          dic[field.EntrustReference] = field;
          // The request itself goes out with the client's current user base, read now, rather than
          // the cached userBase.
          UserBase current = ClientService.GetInstance().CurUserBase;
          ClientService.GetInstance().Entrust(field, current);
          NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("KTrades_Message_TradingEntrusted"), field.EntrustCode, field.ExchangeType));
      }
      /// <summary>
      /// 按指定价格执行委托
      /// </summary>
      /// <param name="rqo"></param>
      /// <param name="price"></param>
      internal static void CancelOrder(RspQryOrder rqo, double price)
      {
          ReqEntrustField field = new ReqEntrustField();
          if (userBase == null)
          {
              GetUserBase();
          }
          // As in EntrustKTrade, a null userBase shows the login failure message and stops here.
          if (userBase == null)
          {
              MessageBox.Show(ResourceUtility.LoadString("KLine_Entrust_LoginFailure"));
              return;
          }
          field.BranchNo = userBase.BranchNo;
          field.FundAccount = ClientService.GetInstance().CurOperatorNo;
          field.OpBranchNo = userBase.OpBranchNo;
          field.OpEntrustWay = userBase.OpEntrustWay;
          field.OperatorNo = ClientService.GetInstance().CurOperatorNo;
          field.Password = userBase.Password;
          field.EntrustBs = rqo.EntrustBs;
          field.EntrustCode = rqo.EntrustCode;
          field.ExchangeType = rqo.ExchangeType;
          field.EntrustKp = rqo.EntrustKp;
          field.EntrustPrice = Math.Round(price, 2);
          field.EntrustAmount = rqo.EntrustAmount - rqo.BusinessAmount;

          UserBase current = ClientService.GetInstance().CurUserBase;
          ClientService.GetInstance().Entrust(field, current);
          NLogger.LogBusiBasic("执行委托成功" + " 执行的委托号：" + rqo.EntrustNo + "\r\n执行的证券代码：" + field.EntrustCode +
                               "\r\n交易市场：" + field.ExchangeType + "\r\n委托价格：" + field.EntrustPrice);
      }

      //执行撤单 when过户
      internal static void CancelOrderSA(RspQryOrder rqo)
      {
          // Withdraws rqo by its entrust number. Before that, it records rqo's reference in dic
          // with its amount, direction, flag and hedge, so IsNeedFetchOrder treats the reference
          // as known.
          ReqWithdrawField field = new ReqWithdrawField();
          if (userBase == null)
          {
              GetUserBase();
          }
          //修改成执行的委托字典
          dic[rqo.EntrustReference] = new ReqEntrustField()
          {
              EntrustReference  = rqo.EntrustReference,
              EntrustAmount   = rqo.EntrustAmount,
              EntrustBs = rqo.EntrustBs,
              EntrustKp = rqo.EntrustKp,
              Hedge=rqo.Hedge
          };

          field.EntrustNo = rqo.EntrustNo;
          field.ExchangeType = rqo.ExchangeType;
          field.EntrustCode = rqo.EntrustCode;

          var codetype = PublicDataService.GetInstance().GetCodeType(field.EntrustCode, field.ExchangeType);

          // The withdrawal uses the user base for the code's business type and the order's fund
          // account, not the cached userBase.
          var userbase = ClientService.GetInstance().GetUserBaseByBusiType(codetype, rqo.FundAccount);

          ClientService.GetInstance().Withdraw(field, userbase);

          NLogger.LogBusiBasic("执行撤单成功" + " 执行的委托号：" + field.EntrustNo + "\r\n执行的证券代码：" + field.EntrustCode +
                               "\r\n交易市场：" + field.ExchangeType);
      }

        /// <summary>
        /// 判断是否需要触发过户之类的
        /// 用来解决虚拟过户
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static bool IsNeedFetchOrder(string key)
        {
            var flag = false;
            if (string.IsNullOrWhiteSpace(key))
            { return false; }
            if (dic.ContainsKey(key))
            { flag = true; }
            return flag;
        }

        /// <summary>
        /// Extension on a direction char; true exactly for '5', '6', '8' and '9'.
        /// </summary>
        internal static bool IsClose(this char bs)
        {
            if (bs == '5' || bs == '6' || bs == '8' || bs == '9')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 委托确认数据
        /// </summary>
        static Dictionary<string, ReqEntrustField> dic = new Dictionary<string, ReqEntrustField>();
    }

    /// <summary>
    /// Holds one order's fields for binding. The property values go through ViewModelBase
    /// GetValue/SetValue. Refex, Account and isSure are plain members that set no value through
    /// SetValue.
    /// </summary>
    public class KEntrustData:HSUCF.WPF.Core.ViewModelBase
  {
      string refex;
      /// <summary>
      /// 账户 用来判断是否为K线图的账户
      /// </summary>
      public string Account;
      /// <summary>
      /// 证券代码
      /// </summary>
      public string EntrustCode
      {
          get { return GetValue(() => EntrustCode); }
          set { SetValue(() => EntrustCode, value); }
      }
      /// <summary>
      /// 市场类型
      /// </summary>
      public string ExchangType
      {
          get { return GetValue(() => ExchangType); }
          set { SetValue(() => ExchangType, value); }
      }
      /// <summary>
      /// 委托价格
      /// </summary>
      public double EntrustPrice
      {
          get { return GetValue(() => EntrustPrice); }
          set { SetValue(() => EntrustPrice, value); }
      }
      /// <summary>
      /// 委托方向
      /// </summary>
      public char EntrustBs
      {
          get { return GetValue(() => EntrustBs); }
          set { SetValue(() => EntrustBs, value); }
      }
      /// <summary>
      /// 开平标志
      /// </summary>
      public char EntrustKp
      {
          get { return GetValue(() => EntrustKp); }
          set { SetValue(() => EntrustKp, value); }
      }
      public int EntrustAmount
      {
          get { return GetValue(() => EntrustAmount); }
          set { SetValue(() => EntrustAmount, value); }
      }
      /// <summary>
      /// 委托号
      /// </summary>
      public string Refex
      {
          get { return refex; }
          set { refex = value; }
      }      
      /// <summary>
      /// 判断是否是确认窗体发起的委托
      /// </summary>
      public bool isSure;

      public KEntrustData()
          {
              // ' ' is the value GetHoldNum treats as "any direction", and KEntrustMode replaces
              // it only for recognized buy or sell text.
              EntrustBs = ' ';
              EntrustKp = ' ';
          }
  }
}
