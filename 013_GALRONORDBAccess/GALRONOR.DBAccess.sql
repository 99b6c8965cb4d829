-- Tables read and written by GALRONOR.DBAccess (connection string "DefaultDB").
-- Rows are soft-deleted: is_deleted is 0 while live and -1 once deleted.

CREATE TABLE IF NOT EXISTS strategy (
    strategy_id           INTEGER PRIMARY KEY AUTOINCREMENT,
    client_id             TEXT,
    stock_client_id       TEXT,
    strategy_name         TEXT,
    strategy_remark       TEXT,
    entrust_price_type    INTEGER DEFAULT 0,
    entrust_oc            INTEGER DEFAULT 0,
    order_quantity        INTEGER DEFAULT 0,
    is_deleted            INTEGER DEFAULT 0,
    strategic_expire_date DATETIME,
    strategic_margin      REAL DEFAULT 0,
    sort                  INTEGER DEFAULT 0,
    strategic_type        INTEGER DEFAULT 0,
    create_time           TEXT,
    update_time           TEXT,
    d_dividend            REAL DEFAULT 0,
    d_riskFreeRate        REAL DEFAULT 0,
    d_expirationTime      INTEGER DEFAULT 0,
    volatility_type       INTEGER DEFAULT 0,
    self_volatility       REAL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS strategy_record (
    record_id             INTEGER PRIMARY KEY AUTOINCREMENT,
    strategy_id           INTEGER,
    strategy_name         TEXT,
    entrust_price_type    INTEGER DEFAULT 0,
    entrust_bs            INTEGER DEFAULT 0,
    category_code         TEXT,
    category_name         TEXT,
    option_code           TEXT,
    option_name           TEXT,
    option_month          TEXT,
    order_quantity        INTEGER DEFAULT 0,
    theory_hold_amount    INTEGER DEFAULT 0,
    choose_hold_amount    INTEGER DEFAULT 0,
    real_hold_amount      INTEGER DEFAULT 0,
    is_priority           INTEGER DEFAULT 0,
    opt_cost_price        REAL DEFAULT 0,
    entrust_token         TEXT,
    entrust_no            INTEGER DEFAULT 0,
    is_deleted            INTEGER DEFAULT 0,
    sort                  INTEGER DEFAULT 0
);

CREATE TABLE IF NOT EXISTS strategy_record_hedge (
    record_id             INTEGER PRIMARY KEY AUTOINCREMENT,
    strategy_id           INTEGER,
    strategy_name         TEXT,
    entrust_price_type    INTEGER DEFAULT 0,
    entrust_bs            INTEGER DEFAULT 0,
    category_code         TEXT,
    category_name         TEXT,
    option_code           TEXT,
    option_name           TEXT,
    option_month          TEXT,
    order_quantity        INTEGER DEFAULT 0,
    theory_hold_amount    INTEGER DEFAULT 0,
    choose_hold_amount    INTEGER DEFAULT 0,
    opt_cost_price        REAL DEFAULT 0,
    entrust_token         TEXT,
    entrust_no            INTEGER DEFAULT 0,
    is_deleted            INTEGER DEFAULT 0,
    sort                  INTEGER DEFAULT 0
);

CREATE TABLE IF NOT EXISTS cmdEntrustRel (
    request_id            INTEGER,
    client_id             TEXT,
    entrust_reference     TEXT,
    entrust_code          TEXT,
    entrust_bs            TEXT,
    entrust_kp            TEXT,
    entrust_amount        REAL DEFAULT 0,
    cmd_id                TEXT,
    request_status        INTEGER DEFAULT 0,
    src_page_id           TEXT,
    create_time           TEXT,
    update_time           TEXT
);

CREATE TABLE IF NOT EXISTS arbitrageRiskFreeRecord (
    record_id                  INTEGER PRIMARY KEY AUTOINCREMENT,
    client_id                  TEXT,
    record_name                TEXT,
    high_strike_price          TEXT,
    low_strike_price           TEXT,
    option_month               TEXT,
    option_month_simple        TEXT,
    stock_code                 TEXT,
    stock_name                 TEXT,
    stock_direction            INTEGER DEFAULT 0,
    high_call_option_code      TEXT,
    high_call_option_name      TEXT,
    high_call_option_direction INTEGER DEFAULT 0,
    high_put_option_code       TEXT,
    high_put_option_name       TEXT,
    high_put_option_direction  INTEGER DEFAULT 0,
    low_call_option_code       TEXT,
    low_call_option_name       TEXT,
    low_call_option_direction  INTEGER DEFAULT 0,
    low_put_option_code        TEXT,
    low_put_option_name        TEXT,
    low_put_option_direction   INTEGER DEFAULT 0,
    p_n_direction              INTEGER DEFAULT 0,
    arbitrage_type             INTEGER DEFAULT 0,
    unique_id                  TEXT,
    expire_date                DATETIME
);
