# Stand-in for the Fly local back-test SDK: its local strategy and back-test module. The client
# reaches the module, its functions and the strategy entry of a query reply through protected
# names (the text of each protected string's number).
import datetime
import uuid

import flysdk_core as core

PAGE_SIZE = 50

DEFAULT_STRATEGY = (
    "def initialize(context):\n"
    "    set_universe('600570.SS')\n"
    "\n"
    "\n"
    "def handle_data(context, data):\n"
    "    pass\n")


def _date_text(value):
    """yyyyMMdd as sent by the client to yyyy-MM-dd as the strategy record holds it."""
    if not value:
        return value
    return datetime.datetime.strptime(value, "%Y%m%d").strftime("%Y-%m-%d")


def load_default_strategy(business_type="stock"):
    today = datetime.date.today()
    return core.reply(strategy_id="", strategy_name="new strategy", business_type=business_type,
                      start_date=today.replace(month=1, day=1).strftime("%Y-%m-%d"),
                      end_date=today.strftime("%Y-%m-%d"), start_balance="1000000", frequency="1d",
                      strategy_content=DEFAULT_STRATEGY, backtest_time=0, last_backtest_index=None)


def save_strategy(user_id, strategy_id=None, strategy_name=None, strategy_content=None, start_date=None,
                  end_date=None, start_balance=None, frequency=None, business_type="stock"):
    found = core.load_strategies(user_id, strategy_id) if strategy_id else []
    strategy = found[0] if found else {"strategy_id": strategy_id or uuid.uuid4().hex[:16], "backtest_time": 0}
    for key, value in (("strategy_name", strategy_name), ("strategy_content", strategy_content),
                       ("start_date", _date_text(start_date)), ("end_date", _date_text(end_date)),
                       ("start_balance", start_balance), ("frequency", frequency), ("business_type", business_type)):
        if value is not None:
            strategy[key] = value
    core.save_strategy(user_id, strategy)
    return core.reply(strategy_id=strategy["strategy_id"])


def delete_strategy(user_id, strategy_id):
    if not core.delete_strategy(user_id, strategy_id):
        return core.reply(1, "no such strategy")
    return core.reply()


def query_strategy(user_id, strategy_id=None):
    strategies = core.load_strategies(user_id, strategy_id)
    if strategy_id:
        if not strategies:
            return core.reply(1, "no such strategy", **{"1068": {}})
        return core.reply(**{"1068": strategies[0]})
    return core.reply(strategy_list=strategies)


def start_backtest(user_id, strategy_id, start_date, end_date, frequency, start_balance, strategy_content,
                   business_type="stock", enable_debug=False):
    if not strategy_content:
        return core.reply(1, "strategy content is empty")
    bt = core.start_backtest(strategy_content, start_date, end_date, start_balance or "1000000")
    if strategy_id:
        found = core.load_strategies(user_id, strategy_id)
        if found:
            found[0]["backtest_time"] = found[0].get("backtest_time", 0) + 1
            core.save_strategy(user_id, found[0])
    return core.reply(backtest_id=bt.backtest_id, tradeDays=bt.trade_days, userstrategy_path="strategy.py")


def stop_backtest(backtest_id):
    if backtest_id and not core.stop_backtest(backtest_id):
        return core.reply(1, "no such back-test")
    return core.reply()


def _detail_page(backtest_id, offset):
    bt = core.get_backtest(backtest_id)
    if bt is None:
        return core.reply(-1, "no such back-test")
    rows = bt.rows[offset:offset + PAGE_SIZE]
    if not rows:
        return core.reply(1, "no more data", backtest_id=backtest_id, data=None, offset=offset)
    frame = core.DataFrame(rows, bt.index[offset:offset + PAGE_SIZE])
    return core.reply(backtest_id=backtest_id, data=frame, offset=offset + len(rows))


def query_orders(user_id, backtest_id, offset):
    return _detail_page(backtest_id, offset)


def query_index(user_id, backtest_id, offset):
    return _detail_page(backtest_id, offset)


def query_detail(user_id, backtest_id, offset):
    return _detail_page(backtest_id, offset)


def _nth(backtest_id, offset, key):
    bt = core.get_backtest(backtest_id)
    if bt is None:
        return core.reply(-1, "no such back-test")
    items = [item for row in bt.rows for item in row[key]]
    if offset >= len(items):
        return core.reply(1, "no more data")
    return core.reply(**items[offset])


def query_transaction(user_id, backtest_id, offset):
    return _nth(backtest_id, offset, "transactions")


def query_position(user_id, backtest_id, offset):
    return _nth(backtest_id, offset, "positions")


def query_log(user_id, backtest_id, offset):
    bt = core.get_backtest(backtest_id)
    if bt is None:
        return core.reply(-1, "no such back-test")
    lines = bt.log_lines[offset:]
    return core.reply(log_content="\n".join(lines), offset=offset + len(lines), is_end=True)


def query_error_log(user_id, backtest_id):
    bt = core.get_backtest(backtest_id)
    if bt is None or bt.error is None:
        return core.reply(1, "no error")
    return core.reply(log_content=bt.error, offset=0, is_end=True)


for _name, _func in (("364", load_default_strategy), ("558", save_strategy), ("724", delete_strategy),
                     ("898", query_strategy), ("1088", start_backtest), ("1258", stop_backtest),
                     ("1424", query_orders), ("1618", query_transaction), ("1836", query_position),
                     ("2042", query_index), ("2236", query_detail), ("2434", query_log),
                     ("2620", query_error_log)):
    globals()[_name] = _func
