/*
 * Holds fixed lookup tables that tie each extended order type to a base order command, an
 * entrust-property string, a resource-loaded display label and volume/time conditions, and that
 * list which extended types each exchange name and product type accepts. GetOrderCommandExt
 * filters the allowed-type table and falls back to a default list. GetOrderCommand2Ext walks that
 * result through ParseOrderCommandExt to find the first extended type whose base command matches.
 * TransFromOrderCommand turns a base command into entrust property and conditions, with a separate
 * branch for spread contracts, and TransToCommand searches the same dictionary in reverse. All
 * state is static and set once by the type's static initializer, so no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 定单对象类型
    /// </summary>
    public class OrderCommandExtTable
    {
        /// <summary>
        /// Keyed by extended order type; each tuple holds the base OrderCommand, the
        /// entrust-property string, a display label from ResourceHelper, the volume condition and
        /// the time condition. Several keys share one base command: ArbitLimit and SecuLimit both
        /// carry OrderCommand.Limit and differ only in entrust property, so a lookup by base
        /// command alone can be ambiguous. Labels are fetched while the static initializer runs, so
        /// an exception there surfaces as a type initialization error on first use of the class.
        /// </summary>
        private readonly static Dictionary<OrderCommandExt, Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>> _commandExtList = new Dictionary<OrderCommandExt, Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>>() 
        {
            { OrderCommandExt.Limit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Limit, EntrustProp.LimitOrder, ResourceHelper.LoadString("UI_OfferType_LimitFOK"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.LimitFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitFOK, EntrustProp.LimitOrder, ResourceHelper.LoadString("UI_OfferType_LimitFOK"), VolumeCondition.All, TimeCondition.Fok) },
            { OrderCommandExt.LimitFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitFAK, EntrustProp.LimitOrder, ResourceHelper.LoadString("UI_OfferType_LimitFAK"), VolumeCondition.Any, TimeCondition.Fok) },
            { OrderCommandExt.LimitStopLoss, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitStopLoss, EntrustProp.LimitLossOrder, ResourceHelper.LoadString("UI_OfferType_LimitStopLoss"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.LimitStopProfit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitStopProfit,EntrustProp.LimitProfit, ResourceHelper.LoadString("UI_OfferType_LimitStopProfit"), VolumeCondition.Any, TimeCondition.Gfd) },

            { OrderCommandExt.Market, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market, EntrustProp.MarketOrder, ResourceHelper.LoadString("UI_OfferType_Market"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.MarketFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketFOK,EntrustProp.MarketOrder, ResourceHelper.LoadString("UI_OfferType_MarketFOK"), VolumeCondition.All, TimeCondition.Fok) },
            { OrderCommandExt.MarketFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketFAK, EntrustProp.MarketOrder, ResourceHelper.LoadString("UI_OfferType_MarketFAK"), VolumeCondition.Any, TimeCondition.Fok) },
            { OrderCommandExt.MarketFAKV, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketFAKV, EntrustProp.MarketOrder, ResourceHelper.LoadString("UI_OfferType_MarketFAKV"), VolumeCondition.Min, TimeCondition.Fok) },
            { OrderCommandExt.MarketStopLoss, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketStopLoss, EntrustProp.StopLossOrder, ResourceHelper.LoadString("UI_OfferType_MarketStopLoss"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.MarketStopProfit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketStopProfit, EntrustProp.StopProfitOrder, ResourceHelper.LoadString("UI_OfferType_MarketStopProfit"), VolumeCondition.Any, TimeCondition.Gfd) },

            { OrderCommandExt.Market5FAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market5FAK, EntrustProp.FiveQuote, ResourceHelper.LoadString("UI_OfferType_MaiFive"), VolumeCondition.Any, TimeCondition.Fok) },
            { OrderCommandExt.Market5ToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market5ToLimit, EntrustProp.FiveQuote, ResourceHelper.LoadString("UI_OfferType_MaiFiveField"), VolumeCondition.Any, TimeCondition.Gfd) },

            { OrderCommandExt.Market1ToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market1ToLimit, EntrustProp.BestPrice, ResourceHelper.LoadString("UI_OfferType_Mai1Field"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.Market1FAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market1FAK, EntrustProp.BestPrice, ResourceHelper.LoadString("UI_OfferType_Mai1"), VolumeCondition.Any, TimeCondition.Fok) },
            { OrderCommandExt.Market1FOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Market1FOK, EntrustProp.BestPrice, ResourceHelper.LoadString("UI_OfferType_Mai1FOK"), VolumeCondition.All, TimeCondition.Fok) },
            { OrderCommandExt.MarketSelfToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.MarketSelfToLimit, EntrustProp.BestPrice, ResourceHelper.LoadString("UI_OfferType_MaiBaoL"), VolumeCondition.Any, TimeCondition.Gfd) },

            { OrderCommandExt.LimitFAKV, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitFAKV, EntrustProp.LimitOrder, ResourceHelper.LoadString("UI_OfferType_LimitFAKV"), VolumeCondition.Min, TimeCondition.Fok) },
            { OrderCommandExt.ArbitLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Limit, EntrustProp.CombOrder, ResourceHelper.LoadString("UI_OfferType_LimitFOK"), VolumeCondition.Any, TimeCondition.Gfd) },
            { OrderCommandExt.ArbitLimitFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitFOK, EntrustProp.CombOrder, ResourceHelper.LoadString("UI_OfferType_LimitFOK"), VolumeCondition.All, TimeCondition.Fok) },
            { OrderCommandExt.ArbitLimitFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.LimitFAK, EntrustProp.CombOrder, ResourceHelper.LoadString("UI_OfferType_LimitFAK"), VolumeCondition.Any, TimeCondition.Fok) },

            { OrderCommandExt.SecuLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(OrderCommand.Limit, EntrustProp.SecuLimitOrder, ResourceHelper.LoadString("UI_OfferType_LimitFOK"), VolumeCondition.Any, TimeCondition.Gfd) }
        };

        /// <summary>
        /// Allowed extended order types per exchange name and product type. The exchange string
        /// must equal the caller's value exactly, because GetOrderCommandExt compares with ==. Row
        /// order within a pair is the order callers receive, and it decides which entry
        /// GetOrderCommand2Ext picks first. ArbitLimitFOK, SecuLimit and MarketFAKV have entries in
        /// _commandExtList but no rows here, so GetOrderCommandExt never offers them.
        /// </summary>
        private static readonly Tuple<string, ProductType, OrderCommandExt>[] _commands = new Tuple<string, ProductType, OrderCommandExt>[] 
        {
            //中金FUT
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFutu, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFutu, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtCombo, OrderCommandExt.ArbitLimit),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtCombo, OrderCommandExt.ArbitLimitFAK),

            //中金OPT        
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("中金所", ProductType.PtFopt, OrderCommandExt.MarketFAK),

            //郑商FUT            
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.LimitStopProfit), 
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.MarketStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFutu, OrderCommandExt.MarketStopProfit),           
 
            //郑商COM
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtCombo, OrderCommandExt.Limit),
            //郑商OPT
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFopt, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("郑州商品交易所", ProductType.PtFopt, OrderCommandExt.LimitStopProfit),       
 
            //大商FUT            
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFutu,OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFutu,OrderCommandExt.LimitFAKV),
            //大商OPT
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("大连商品交易所", ProductType.PtFopt, OrderCommandExt.LimitFAKV),
 
            //上期FUT            
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu,OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu,OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu,OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu, OrderCommandExt.LimitFAKV),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu, OrderCommandExt.Market5FAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu, OrderCommandExt.Market5ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu, OrderCommandExt.Market1FAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFutu, OrderCommandExt.Market1ToLimit),
            //上期OPT
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFAKV),
  
            //上海能源FUT
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFutu,OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFutu,OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFutu,OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFutu, OrderCommandExt.LimitFAKV),     
            //上海能源OPT
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海国际能源期货交易所", ProductType.PtFopt, OrderCommandExt.LimitFAKV),
 
            //上证OPT
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSopt, OrderCommandExt.LimitFOK), 
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSopt, OrderCommandExt.Market1FAK),
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSopt, OrderCommandExt.Market1FOK),
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSopt, OrderCommandExt.Market1ToLimit),
            //深证OPT
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.LimitFOK),          
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.Market1ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.MarketSelfToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSopt, OrderCommandExt.Market5FAK),

            //上证SEC
            new Tuple<string, ProductType, OrderCommandExt>("上海证券交易所", ProductType.PtSecu, OrderCommandExt.Limit),
            //深证SEC
            new Tuple<string, ProductType, OrderCommandExt>("深圳证券交易所", ProductType.PtSecu, OrderCommandExt.Limit),
        };

        //缺省默认报单方式,用于GetOrderCommandExtList,防止其他交易所时返回Null
        private static readonly List<OrderCommandExt> _defaultCommand = new List<OrderCommandExt>() 
        {
           OrderCommandExt.Limit,
           OrderCommandExt.Market,
           OrderCommandExt.LimitFAK,
           OrderCommandExt.LimitFOK
        };

        /// <summary>
        /// 根据交易所和品种返回报单方式
        /// </summary>
        /// <param name="exch"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        public static List<OrderCommandExt> GetOrderCommandExt(string exch, ProductType product)
        {
            // Matches exchange name and product type exactly and keeps table order. Example: the
            // two PtCombo rows for the first exchange in the table give [ArbitLimit,
            // ArbitLimitFAK].
            var ret = _commands.Where(x => x.Item1 == exch && x.Item2 == product).Select(x => x.Item3).ToList();
            // A pair with no rows, including an unknown or null exchange name, falls back to the
            // default list.
            if (ret == null || ret.Count == 0)
            {
                // The shared static list itself is returned, not a copy, so callers must treat the
                // result as read-only; adding or removing items would change the default for every
                // later caller.
                return _defaultCommand;
            }

            // A new list is built by ToList on each call, so changes to it do not touch the table.
            return ret;
        }

        /// <summary>
        /// 根据交易所和品种返是否有指定的报单方式
        /// </summary>
        /// <param name="exch"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        public static OrderCommandExt? GetOrderCommand2Ext(string exch, ProductType product, OrderCommand command)
        {
            // Searches only the types offered for this pair, so a command the pair does not offer
            // yields null even when _commandExtList has an entry for it. For an unknown exchange
            // the default list applies: Market finds Market, while MarketFAK finds nothing and the
            // method returns null.
            var allCmdExt = GetOrderCommandExt(exch, product);

            foreach (var cmdExt in allCmdExt)
            {
                // ParseOrderCommandExt returns null for a key missing from _commandExtList, so
                // such an entry is skipped instead of causing an exception.
                var item = ParseOrderCommandExt(cmdExt);
                if (item != null)
                {
                    // The first match in list order wins. Example: for PtCombo on the first
                    // exchange in the table, OrderCommand.Limit returns ArbitLimit, whose base
                    // command is Limit. For PtFutu on the same exchange it returns plain Limit,
                    // the first row for that pair.
                    if (item.Item1 == command)
                    {
                        return cmdExt;
                    }
                }
            }

            // Null means the pair offers no extended type with this base command.
            return null;
        }

        /// <summary>
        /// Returns the full tuple for an extended order type, or null when the type has no entry.
        /// </summary>
        public static Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition> ParseOrderCommandExt(OrderCommandExt commandExt)
        {
            Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition> value = null;
            // TryGetValue sets value to null when the key is absent, so an unknown extended type
            // yields null instead of throwing; callers must check for it.
            _commandExtList.TryGetValue(commandExt, out value);
            return value;
        }

        /// <summary>
        /// Maps an entrust property and volume/time conditions back to a base OrderCommand written
        /// through the ref argument; the return value reports whether any entry matched.
        /// </summary>
        public static bool TransToCommand(string entrustProp, VolumeCondition volContition, TimeCondition timeCondition, ref OrderCommand orderCommand)
        {
            // Reverse lookup over every dictionary entry, not limited by exchange or product. Some
            // triples match more than one entry: BestPrice with Any and Gfd fits both
            // Market1ToLimit and MarketSelfToLimit, whose base commands differ, and FirstOrDefault
            // returns whichever the dictionary enumerates first. CombOrder and SecuLimitOrder
            // entries map back to the plain Limit, LimitFOK or LimitFAK commands. Example:
            // MarketOrder with Min and Fok gives OrderCommand.MarketFAKV.
            var ret = _commandExtList.FirstOrDefault(x => x.Value.Item2 == entrustProp && x.Value.Item4 == volContition && x.Value.Item5 == timeCondition);
            // With no match, FirstOrDefault yields a default KeyValuePair whose Value is null. In
            // that case orderCommand keeps the value the caller passed in, and the method returns
            // false.
            if (ret.Value != null)
            {
                orderCommand =ret.Value.Item1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a base command to the entrust property and volume/time conditions used to send it,
        /// choosing combination-order forms for spread contracts on one exchange. The ref outputs
        /// change only when it returns true.
        /// </summary>
        public static bool TransFromOrderCommand(string exch, string contract, OrderCommand command, ref string entrustProp, ref VolumeCondition volContition, ref TimeCondition timeCondition)
        {
            // Nullable so that the spread branch can assign it. Both paths below set it before it
            // is read, or the method returns early.
            OrderCommandExt? cmdExt = null;

			//本应该根据科目及委托属性来区分，但是ipsever目前马拉松手没有正确的更新，暂时这样实现
			if (exch == "中金所" && contract.Contains ("SPD ")) {
				// Reached only when the exchange equals the first exchange name in the table and
				// the contract contains "SPD " including its trailing space. Because &&
				// short-circuits, contract is read only for that exchange, so a null contract
				// throws only there.
				switch (command)
				{
				// Only the three limit variants have combination forms; each maps to an Arbit key
				// whose entrust property is the combination-order value.
				case OrderCommand.Limit:
					cmdExt = OrderCommandExt.ArbitLimit;
					break;
				case OrderCommand.LimitFOK:
					cmdExt = OrderCommandExt.ArbitLimitFOK;
					break;
				case OrderCommand.LimitFAK:
					cmdExt = OrderCommandExt.ArbitLimitFAK;
					break;
				default:
					// Any other command on a spread contract fails and leaves all ref outputs
					// unchanged.
					return false;
				}
			}
			else
            {
				// The cast keeps the enum's numeric value. The lookup below succeeds only if that
				// value equals a key in _commandExtList; otherwise the method returns false.
				cmdExt = (OrderCommandExt)command;
            }
            
            // cmdExt has a value here in every path, since the spread branch either assigns it or
            // returns.
            var item = ParseOrderCommandExt(cmdExt.Value);
            if (item == null)
            {
                // An unmatched extended type fails before any ref output is written, so the
                // caller's values stay intact.
                return false;
            }

            // Only the entrust property and the two conditions are copied out; the base command
            // and label in the tuple are not used here. Example: a spread contract with LimitFOK
            // maps to ArbitLimitFOK and gives CombOrder, All and Fok.
            entrustProp = item.Item2;
            volContition = item.Item4;
            timeCondition = item.Item5;

            return true;
        }
    }
}
