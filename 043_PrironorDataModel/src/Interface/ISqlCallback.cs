/*
 * Callback set for loading data: it receives a load result with request, combo id and change flag,
 * adds self-selected quotes, stores snapshots per market (index defaults to -1), supplies price
 * steps and registers custom arbitrage codes.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Interface
{
  public interface ISqlCallback
  {
    void Load(int requestid, int comboid, int changeflag);

    void AddSelfHQ(string code, string exchange, bool bLocal);

    void SetMarket(string Mic, RspQryHQSnapshot e, int index = -1);

    double GetStepPrice(string code, string exchangetype);

    bool SetCusCodeInfo(CustomArbitrage cus, bool Replace = false, bool IsFromDB = false);
  }
}
