# Stand-in for the Fly local back-test SDK (the Python package the client's FlyLocalApi calls).
# Shared part: settings, strategy store, a small back-test runner over daily price files (with its
# risk figures against a benchmark code), and the paged results the client polls. Its modules,
# functions and reply keys carry the protected names the client asks for (the text of each
# protected string's number).
import datetime
import json
import math
import os
import threading
import uuid

ERROR_NO = "320"
ERROR_INFO = "340"

_lock = threading.RLock()
_config = {}
_backtests = {}


def reply(error_no=0, error_info="", **fields):
    d = {ERROR_NO: error_no, ERROR_INFO: error_info, "error_no": error_no, "error_info": error_info}
    d.update(fields)
    return d


def clr_date(day):
    """A day as the client's own DateTime, which it reads back without conversion."""
    from System import DateTime
    return DateTime(day.year, day.month, day.day)


class DataFrame(object):
    """Rows keyed by an index, read back with to_dict('index') like a pandas frame."""

    def __init__(self, rows, index):
        self._rows = list(rows)
        self._index = list(index)

    def to_dict(self, orient="index"):
        return dict(zip(self._index, self._rows))


# ---- settings -------------------------------------------------------------------------------

def get_config(section, key, config_type="general"):
    with _lock:
        return _config.get((config_type, section, key))


def set_config(section, key, value, config_type="general"):
    with _lock:
        _config[(config_type, section, key)] = value


def account_path():
    """The account folder is the one value the client writes at start (section 178, key 190);
    the client writes it with Windows separators."""
    return (get_config("178", "190", "216") or os.getcwd()).replace("\\", os.sep)


# ---- strategy store -------------------------------------------------------------------------

def _strategy_dir(user_id):
    path = os.path.join(account_path(), "strategies", str(user_id))
    if not os.path.isdir(path):
        os.makedirs(path)
    return path


def save_strategy(user_id, strategy):
    with open(os.path.join(_strategy_dir(user_id), strategy["strategy_id"] + ".json"), "w") as f:
        json.dump(strategy, f)


def load_strategies(user_id, strategy_id=None):
    folder = _strategy_dir(user_id)
    result = []
    for name in sorted(os.listdir(folder)):
        if not name.endswith(".json"):
            continue
        if strategy_id and name != strategy_id + ".json":
            continue
        with open(os.path.join(folder, name)) as f:
            result.append(json.load(f))
    return result


def delete_strategy(user_id, strategy_id):
    path = os.path.join(_strategy_dir(user_id), str(strategy_id) + ".json")
    if not os.path.exists(path):
        return False
    os.remove(path)
    return True


# ---- price data -----------------------------------------------------------------------------

def load_bars(code):
    """Daily bars of one code from <account>/data/<code>.csv: date,open,high,low,close,volume."""
    path = os.path.join(account_path(), "data", code + ".csv")
    bars = []
    with open(path) as f:
        for line in f:
            parts = line.strip().split(",")
            if len(parts) < 6 or not parts[0][:1].isdigit():
                continue
            day = datetime.datetime.strptime(parts[0].replace("-", ""), "%Y%m%d")
            o, h, l, c, v = (float(x) for x in parts[1:6])
            bars.append({"date": day, "open": o, "high": h, "low": l, "close": c, "volume": v})
    return bars


# ---- back-test ------------------------------------------------------------------------------

class Position(object):
    def __init__(self, code):
        self.sid = code
        self.amount = 0
        self.enable_amount = 0
        self.cost_basis = 0.0
        self.last_sale_price = 0.0


class Portfolio(object):
    def __init__(self, cash):
        self.starting_cash = cash
        self.cash = cash
        self.positions = {}

    @property
    def positions_value(self):
        return sum(p.amount * p.last_sale_price for p in self.positions.values())

    @property
    def portfolio_value(self):
        return self.cash + self.positions_value


class Context(object):
    def __init__(self, cash):
        self.portfolio = Portfolio(cash)
        self.universe = []
        self.current_dt = None


class Log(object):
    def __init__(self, lines):
        self._lines = lines
        self.current = None

    def _write(self, level, msg):
        stamp = self.current.strftime("%Y-%m-%d %H:%M:%S") if self.current else ""
        self._lines.append("%s %s %s" % (stamp, level, msg))

    def info(self, msg):
        self._write("INFO", msg)

    def warning(self, msg):
        self._write("WARNING", msg)

    def error(self, msg):
        self._write("ERROR", msg)


COMMISSION_RATE = 0.0003


class Risk(object):
    """Risk figures of a run so far: drawdown from the running peak of the portfolio value, Sharpe
    and Sortino from the daily returns (no risk-free rate, 252 days a year), and alpha and beta
    against the benchmark's daily returns."""

    def __init__(self):
        self.peak = self.max_drawdown = 0.0
        self.n = self.s = self.ss = self.sd = self.sb = self.sbb = self.srb = 0.0

    def add(self, value, r, rb):
        self.peak = max(self.peak, value)
        self.max_drawdown = max(self.max_drawdown, (self.peak - value) / self.peak if self.peak else 0.0)
        self.n += 1
        self.s += r
        self.ss += r * r
        self.sd += min(r, 0.0) ** 2
        self.sb += rb
        self.sbb += rb * rb
        self.srb += r * rb

    def figures(self):
        n, mean, mean_b = self.n, self.s / self.n, self.sb / self.n
        var = (self.ss - n * mean * mean) / (n - 1) if n > 1 else 0.0
        var_b = (self.sbb - n * mean_b * mean_b) / (n - 1) if n > 1 else 0.0
        beta = (self.srb - n * mean * mean_b) / (n - 1) / var_b if var_b > 0 else 0.0
        return {"max_drawdown": self.max_drawdown,
                "sharpe": mean / math.sqrt(var) * math.sqrt(252) if var > 0 else 0.0,
                "sortino": mean / math.sqrt(self.sd / n) * math.sqrt(252) if self.sd > 0 else 0.0,
                "alpha": (mean - beta * mean_b) * 252, "beta": beta}


class Backtest(object):
    """Runs a strategy's initialize/handle_data over the daily bars of its universe. Orders fill
    at the bar's close, whole lots only, commission 0.03% of the traded value."""

    def __init__(self, backtest_id, strategy_content, start_date, end_date, start_balance, benchmark=None):
        self.backtest_id = backtest_id
        self.benchmark = benchmark
        self.content = strategy_content
        self.start = datetime.datetime.strptime(start_date, "%Y%m%d")
        self.end = datetime.datetime.strptime(end_date, "%Y%m%d")
        self.context = Context(float(start_balance))
        self.log_lines = []
        self.error = None
        self.rows = []
        self.index = []
        self.trade_days = []
        self._orders_today = []
        self._trades_today = []
        self._bars = {}
        self._today = None

    def _order(self, code, amount, limit_price=None):
        bar = self._bars.get(code, {}).get(self._today)
        if bar is None or amount == 0:
            return None
        price = bar["close"]
        pos = self.context.portfolio.positions.setdefault(code, Position(code))
        if amount < 0:
            amount = -min(-amount, pos.enable_amount)
        value = abs(amount) * price
        commission = round(value * COMMISSION_RATE, 2)
        if amount > 0 and value + commission > self.context.portfolio.cash:
            amount = int((self.context.portfolio.cash / (price * (1 + COMMISSION_RATE))) // 100 * 100)
            value = amount * price
            commission = round(value * COMMISSION_RATE, 2)
        if amount == 0:
            return None
        order_id = uuid.uuid4().hex[:16]
        created = self._today.strftime("%Y-%m-%dT15:00:00.000Z")
        direction = "buy" if amount > 0 else "sell"
        if amount > 0:
            pos.cost_basis = (pos.cost_basis * pos.amount + value + commission) / (pos.amount + amount)
            self.context.portfolio.cash -= value + commission
        else:
            self.context.portfolio.cash += value - commission
        pos.amount += amount
        pos.last_sale_price = price
        self._orders_today.append({"order_id": order_id, "create_time": created, "order_direction": direction,
                                   "order_amount": float(abs(amount)), "commission": commission, "order_status": 8})
        self._trades_today.append({"order_id": order_id, "create_time": created, "stock_code": code,
                                   "business_direction": direction, "business_amount": abs(amount),
                                   "business_price": price, "commission": commission, "tax_cost": 0.0})
        self.log_lines.append("%s INFO order %s %s %d at %.2f" % (self._today.strftime("%Y-%m-%d %H:%M:%S"), direction, code, abs(amount), price))
        return order_id

    def _set_universe(self, codes):
        if isinstance(codes, str):
            codes = [codes]
        self.context.universe = list(codes)

    def _set_benchmark(self, code):
        self.benchmark = code

    def run(self):
        log = Log(self.log_lines)
        scope = {"order": self._order, "set_universe": self._set_universe, "set_benchmark": self._set_benchmark, "log": log}
        try:
            exec(compile(self.content, "strategy.py", "exec"), scope)
            scope["initialize"](self.context)
            for code in self.context.universe:
                self._bars[code] = dict((b["date"], b) for b in load_bars(code))
            days = sorted(set(d for bars in self._bars.values() for d in bars if self.start <= d <= self.end))
            # The benchmark is bought at its open on the first day and valued at each day's close.
            bench = dict((b["date"], b) for b in load_bars(self.benchmark)) if self.benchmark else {}
            bench_base = bench[days[0]]["open"] if days and days[0] in bench else None
            bench_last = bench_base
            risk = Risk()
            self.trade_days = [int(d.strftime("%Y%m%d")) for d in days]
            first_value = self.context.portfolio.portfolio_value
            last_value = first_value
            for day in days:
                self._today = day
                self.context.current_dt = day
                log.current = day
                self._orders_today = []
                self._trades_today = []
                data = dict((c, self._bars[c][day]) for c in self._bars if day in self._bars[c])
                scope["handle_data"](self.context, data)
                for code, pos in self.context.portfolio.positions.items():
                    if code in data:
                        pos.last_sale_price = data[code]["close"]
                    pos.enable_amount = pos.amount
                value = self.context.portfolio.portfolio_value
                returns = (value - last_value) / last_value if last_value else 0.0
                bench_close = bench[day]["close"] if day in bench else bench_last
                risk.add(value, returns, bench_close / bench_last - 1 if bench_last else 0.0)
                bench_last = bench_close
                self.index.append(clr_date(day))
                self.rows.append(dict({
                    "orders": self._orders_today,
                    "transactions": self._trades_today,
                    "positions": [{"stock_code": p.sid, "enable_amount": int(p.enable_amount), "hold_amount": int(p.amount),
                                   "cost_basis": float(p.cost_basis), "last_price": float(p.last_sale_price)}
                                  for p in self.context.portfolio.positions.values() if p.amount != 0],
                    "pnl": value - last_value,
                    "portfolio_value": value,
                    "returns": returns,
                    "algorithm_period_return": (value - first_value) / first_value if first_value else 0.0,
                    "benchmark_period_return": bench_close / bench_base - 1 if bench_base else 0.0,
                    "starting_cash": self.context.portfolio.starting_cash,
                    "ending_cash": self.context.portfolio.cash,
                }, **risk.figures()))
                last_value = value
            self.log_lines.append("--end--")
        except Exception as e:
            self.error = "%s: %s" % (type(e).__name__, e)


def start_backtest(strategy_content, start_date, end_date, start_balance, benchmark=None):
    backtest_id = "bt_" + uuid.uuid4().hex[:12]
    bt = Backtest(backtest_id, strategy_content, start_date, end_date, start_balance, benchmark)
    with _lock:
        _backtests[backtest_id] = bt
    bt.run()
    return bt


def get_backtest(backtest_id):
    with _lock:
        return _backtests.get(backtest_id)


def stop_backtest(backtest_id):
    with _lock:
        return _backtests.get(backtest_id) is not None
