# Stand-in for the IQEngine Python SDK (qpython), the engine's own package that the client's IQERunner
# imports: keyCreate() gives the engine it initialises with a result handler and runs a back-test
# config on. The back-test itself is the Fly stand-in's (flysdk_core): the strategy file's
# initialize/handle_data over the daily bars of <account>/data/<code>.csv, with the config's
# benchmark code. Results go to the handler as the client's event records.
import datetime
import traceback
import uuid

import flysdk_core as core


def _day(value):
    """The client's "yyyy-MM-dd HH:mm:ss" as the yyyyMMdd the back-test takes."""
    return datetime.datetime.strptime(value, "%Y-%m-%d %H:%M:%S").strftime("%Y%m%d")


def _event(name, time, data):
    return {"Event": name, "Time": time.isoformat(), "Name": name, "Data": data}


def _daily(day, row):
    stamp = day.strftime("%Y-%m-%dT15:00:00")
    return _event("DailyStatistic", day, {
        "summary": {"date": day.isoformat(), "daily_pnl": row["pnl"], "total_returns": row["algorithm_period_return"],
                    "benchmark_total_returns": row["benchmark_period_return"]},
        "STOCK_positions": [{"symbol": p["stock_code"], "amount": p["hold_amount"], "avg_price": p["cost_basis"],
                             "last_price": p["last_price"], "date": stamp} for p in row["positions"]],
        "trades": [{"order_id": t["order_id"], "symbol": t["stock_code"], "entrust_direction": t["business_direction"],
                    "last_amount": t["business_amount"], "last_price": t["business_price"],
                    "commission": t["commission"], "tax": t["tax_cost"], "datetime": stamp} for t in row["transactions"]],
        "risk_result": {"total_return": row["algorithm_period_return"], "sharp": row["sharpe"],
                        "sortino": row["sortino"], "max_drawdown": row["max_drawdown"], "alpha": row["alpha"],
                        "beat": row["beta"]}})


class Engine(object):
    def __init__(self):
        self.handler = None

    def Initialize(self, AlgorithmId=None, handler=None):
        self.handler = handler

    def Run(self, Config=None, AlgorithmParams=None):
        """Runs the back-test to its end and hands the handler its log lines, one record per day
        and the exit record (with the error, if the run failed). Returns the run's id."""
        run_id = "iqe_" + uuid.uuid4().hex[:12]
        events, error = [], None
        try:
            a = Config["A"]
            with open(str(a["CodePath"]), encoding="utf-8-sig") as f:
                content = f.read()
            benchmark = str(a["Benchmark"]) if a.get("Benchmark") else None
            bt = core.start_backtest(content, _day(str(a["StartDate"])), _day(str(a["EndDate"])),
                                     str(a["Cash"]["USDT"]), benchmark)
            now = datetime.datetime.now()
            events += [_event("DebugEvent", now, {"level": "INFO", "msg": line}) for line in bt.log_lines if line != "--end--"]
            events += [_daily(datetime.datetime.strptime(str(d), "%Y%m%d"), row) for d, row in zip(bt.trade_days, bt.rows)]
            error = bt.error
        except Exception:
            error = traceback.format_exc()
        events.append(_event("SystemExit", datetime.datetime.now(), {"code": "1" if error else "0", "exception": error}))
        self.handler(events)
        return run_id

    def Stop(self, output=None):
        """A run has ended when Run returns; there is nothing left to stop."""
        return None


def keyCreate():
    return Engine()
