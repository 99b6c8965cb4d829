-- Local database of the trading client (executable/mtgoodsn/protQuoteData.db3).
-- Written from the statements of Prironor.Persistence.Database.SqlLite. Columns declared INT are
-- read back as 32-bit integers and BOOLEAN columns as bool, as the services cast them.

-- Instructions, their entrust requests and failed entrusts (TradeCmdService).
CREATE TABLE IF NOT EXISTS instructions (
    arbaction       INT,
    arbbasis        REAL,
    arbid           TEXT,
    arbname         TEXT,
    cmdid           TEXT,
    combarbcmdid    TEXT,
    percent         REAL,
    status          INT,
    userid          TEXT,
    batchnumber     INT,
    additionalprice INT,
    instructiontype INT,
    orderamount     INT,
    count           INT,
    busbasis        REAL
);

CREATE TABLE IF NOT EXISTS entrustreqfields (
    batchnumber      INT,
    branchno         INT,
    cmdid            TEXT,
    directno         INT,
    entrustamount    INT,
    entrustbs        TEXT,
    entrustcode      TEXT,
    entrustkp        TEXT,
    entrustreference TEXT,
    entrustprop      TEXT,
    exchangetype     TEXT,
    hedge            TEXT,
    opbranchno       INT,
    opentrustway     TEXT,
    operatorno       TEXT,
    passwd           TEXT,
    pwdsafelevel     TEXT,
    rid              INT,
    secureposition   TEXT,
    entrustprice     REAL,
    entrustno        INT,
    fundaccount      TEXT
);

CREATE TABLE IF NOT EXISTS failentrusts (
    batchnumber      INT,
    cmdid            TEXT,
    entrustcode      TEXT,
    entrustno        INT,
    errorinfo        TEXT,
    errorno          INT,
    entrustprice     REAL,
    rid              INT,
    directno         INT,
    entrustreference TEXT,
    entrustbs        TEXT,
    secureposition   TEXT
);

-- Arbitrage combinations: settings, buy legs, sell legs, links (CombService).
CREATE TABLE IF NOT EXISTS COMB (
    ACCOUNT            TEXT,
    COMBID             TEXT,
    BASISTYPECODE      INT,
    BUYMONEY           REAL,
    CHANGEFLAG         INT,
    COMBNAME           TEXT,
    ISBUYPROIORITY     BOOLEAN,
    ISSALEPROIORITY    BOOLEAN,
    OPRTYPE            INT,
    PRODUCTACCOUNT     TEXT,
    SALEMONEY          REAL,
    TOTALMONEY         REAL,
    PRODUCTNAME        TEXT,
    OPENBASIS          REAL,
    CLOSEBASIS         REAL,
    PXTYPE             INT,
    AUTOLIMIT          INT,
    AUTODRAWLTIME      INT,
    AUTODRAW           BOOLEAN,
    PRIORITYWAY        INT,
    ALLOWSLIPPAGE      INT,
    STOPLOSS           INT,
    NOBUYCLOSECURRPOS  BOOLEAN,
    NOSALECLOSECURRPOS BOOLEAN,
    TRIGGERTYPE        INT,
    TICKOVERLIMIT      BOOLEAN
);

CREATE TABLE IF NOT EXISTS LEG (
    Amount       INT,
    AmountCal    INT,
    COMBID       TEXT,
    AskPrice1    REAL,
    BidPrice1    REAL,
    CodeName     TEXT,
    EntrustCode  TEXT,
    ExchangeName TEXT,
    ExchangeType TEXT,
    LastPrice    REAL,
    Weight       REAL,
    LONGSHORT    INT,
    ENTRUSTBS    INT,
    STEPPRICE    REAL
);

CREATE TABLE IF NOT EXISTS LEGSALES (
    Amount       INT,
    AmountCal    INT,
    COMBID       TEXT,
    AskPrice1    REAL,
    BidPrice1    REAL,
    CodeName     TEXT,
    EntrustCode  TEXT,
    ExchangeName TEXT,
    ExchangeType TEXT,
    LastPrice    REAL,
    Weight       REAL,
    LONGSHORT    INT,
    ENTRUSTBS    INT,
    STEPPRICE    REAL
);

-- FLAG 0: short adjustment combination, 1: long adjustment combination.
CREATE TABLE IF NOT EXISTS COMBRELATRATION (
    COMBID        TEXT,
    RELATEDCOMBID TEXT,
    FLAG          INT
);

CREATE TABLE IF NOT EXISTS COMBPOST (
    ACCOUNT TEXT,
    COMBID  TEXT,
    COMMAND TEXT
);

-- Contracts of a combination number (CombRelationService).
CREATE TABLE IF NOT EXISTS combrelation (
    combNo TEXT,
    combT  TEXT
);

-- Combined instructions (CombinationCmdService).
CREATE TABLE IF NOT EXISTS combcmd (
    id             INTEGER PRIMARY KEY AUTOINCREMENT,
    account        TEXT,
    basis          REAL,
    changeFlag     INT,
    combCmdId      TEXT,
    combId         TEXT,
    combName       TEXT,
    productAccount TEXT,
    productName    TEXT,
    userId         TEXT,
    openAmount     INT,
    closeAmount    INT,
    status         INT
);

-- Combination codes and their left and right legs (CombCodeService, CCLeftService, CCRightService).
-- The leg tables are written by position: keep the column order.
CREATE TABLE IF NOT EXISTS COMBCODE (
    ACCOUNT             TEXT,
    COMBINAINSTRUMENTID TEXT,
    CODENAME            TEXT,
    SYSTEMCODE          INT
);

CREATE TABLE IF NOT EXISTS POSITIVE_CC_LEFT (
    EntrustCode  TEXT,
    ExchangeType TEXT,
    Hedge        INT,
    CombCodeId   TEXT,
    Account      TEXT
);

CREATE TABLE IF NOT EXISTS POSITIVE_CC_RIGHT (
    EntrustCode  TEXT,
    ExchangeType TEXT,
    Hedge        INT,
    CombCodeId   TEXT,
    Account      TEXT
);

-- K-line bars (KLinesService), written by position: keep the column order.
-- One bar per account, code, period, date and time.
CREATE TABLE IF NOT EXISTS KLineInfo (
    Account         TEXT,
    Code            TEXT,
    KLineType       INT,
    AvgPx           REAL,
    Date            INT,
    BusinessBalance REAL,
    BusinessAmount  REAL,
    ClosePx         REAL,
    HighPx          REAL,
    LowPx           REAL,
    OpenPx          REAL,
    LowerLimitPrice REAL,
    PreClosePx      REAL,
    PreOpenInterest REAL,
    PrevSettlement  REAL,
    Time            INT,
    TradingDate     INT,
    WavgPx          REAL,
    UpperLimitPrice REAL,
    ExchangeType    TEXT,
    Settlement      REAL,
    OpenInterest    REAL,
    PRIMARY KEY (Account, Code, KLineType, Date, Time)
);

-- End-of-day snapshots of combined instructions (DataClearingService).
CREATE TABLE IF NOT EXISTS clearingcmd (
    usernumber   TEXT,
    cmdid        TEXT,
    basis        REAL,
    changeflag   INT,
    combid       TEXT,
    combname     TEXT,
    portaccount  TEXT,
    portname     TEXT,
    open_amount  INT,
    close_amount INT,
    status       INT
);

CREATE TABLE IF NOT EXISTS clearingcomb (
    usernumber    TEXT,
    cmdid         TEXT,
    open_amount   INT,
    close_amount  INT,
    status        INT,
    basis         REAL,
    changeflag    INT,
    entrustcode   TEXT,
    hold_amount   INT,
    average_price REAL,
    entrust_bs    TEXT,
    floatpl       REAL,
    holdincome    REAL,
    exchange_type TEXT,
    combid        TEXT,
    combname      TEXT,
    portaccount   TEXT,
    portname      TEXT
);

CREATE TABLE IF NOT EXISTS clearingcombholdvol (
    cmdid         TEXT,
    entrustcode   TEXT,
    hold_amount   INT,
    average_price REAL,
    entrust_bs    TEXT,
    floatpl       REAL,
    exchange_type TEXT,
    holdincome    REAL
);

CREATE TABLE IF NOT EXISTS clearingholdvol (
    cmdid         TEXT,
    entrustcode   TEXT,
    hold_amount   INT,
    average_price REAL,
    entrust_bs    TEXT,
    floatpl       REAL,
    exchange_type TEXT
);

CREATE TABLE IF NOT EXISTS clearingcombfund (
    cmdid          TEXT,
    use_fund       REAL,
    frozen_fund    REAL,
    close_pl       REAL,
    float_pl       REAL,
    short_float_pl REAL,
    long_float_pl  REAL,
    short_close_pl REAL,
    long_close_pl  REAL,
    totle_pl       REAL,
    short_money    REAL,
    long_money     REAL,
    riskexposure   REAL,
    fare           REAL
);

-- The user's combination pages and their contracts (UserCombHQSelectionSqlLiteService).
-- A page is keyed by its rowid, which the service reads back under that name.
CREATE TABLE IF NOT EXISTS userCombPage (
    rowid     INTEGER PRIMARY KEY AUTOINCREMENT,
    pageName  TEXT,
    accountID TEXT
);

CREATE TABLE IF NOT EXISTS userCombPageHQ (
    pageID       INTEGER,
    localID      INTEGER,
    exchangeType TEXT,
    code         TEXT,
    displayIndex INT
);

CREATE TABLE IF NOT EXISTS userCombProductSort (
    productID TEXT,
    sortIndex INT
);

CREATE TABLE IF NOT EXISTS userCombCodeSort (
    localID   INTEGER,
    sortIndex INT
);

-- The tables below are written by member name (SqlRows): each column holds the public property or
-- field of the same name, chars and enums as their numbers, and ACCOUNT the account written for.

-- Conditional orders and price monitors (ConditionService), one row per account and ConditionID.
CREATE TABLE IF NOT EXISTS conditioninfo (
    account           TEXT,
    ConditionID       TEXT,
    ConditionOrderRef TEXT,
    CDType            INT,
    BookType          INT,
    UpdateTime        DATETIME,
    CDStatu           INT,
    EntrustCode       TEXT,
    ExchangeType      TEXT,
    LastPriceEx       REAL,
    LastExpress       TEXT,
    TriggerTime       DATETIME,
    EntrustTime       DATETIME,
    IsOverTickAdded   BOOLEAN,
    OverTick          INT,
    GenerateData      INT,
    EntrustBs         INT,
    EntrustKp         INT,
    EntrustPrice      TEXT,
    EntrustAmount     INT,
    timetype          INT,
    IsAdditional      BOOLEAN,
    AddPriceExpress   TEXT,
    AddPriceEx        REAL,
    SLType            INT,
    LProfitPrice      REAL,
    LLossPrice        REAL,
    EntrustNo         INT,
    StepPrice         REAL,
    CodeType          TEXT,
    BusinessPrice     REAL,
    Message           TEXT,
    ShiftVisibility   INT,
    IsComboShift      BOOLEAN,
    HEBusType         INT,
    TraderID          TEXT,
    BrokerID          TEXT,
    FundAccount       TEXT,
    AccessPlatType    INT,
    ProdAccount       TEXT,
    CombiNo           TEXT,
    IsCondition       BOOLEAN,
    HedgeType         INT,
    Weavetype         INT,
    ExtraParamLen     INT,
    ExtraParam        BLOB,
    IsFalse           INT,
    TimeTriggerFlag   BOOLEAN
);

-- The user's own combination contracts and their legs (UserCombContractService), by LocalID.
CREATE TABLE IF NOT EXISTS userCombContract (
    LocalID              INTEGER,
    CombStrategyNo       TEXT,
    CombProductNo        TEXT,
    ServerID             INT,
    ExchangeType         TEXT,
    CombName             TEXT,
    CombCode             TEXT,
    ProductID            TEXT,
    ExpireDate           TEXT,
    SpreadFormula        TEXT,
    MinPriceStep         REAL,
    MinBatchNum          REAL,
    MaxBatchNum          REAL,
    AggressiveBatchNum   REAL,
    ImproveAggressiveLeg BOOLEAN,
    ImproveActionOrder   BOOLEAN,
    IsSplitOrder         BOOLEAN
);

CREATE TABLE IF NOT EXISTS userCombLeg (
    LocalID                INTEGER,
    SequenceID             INT,
    Contract               TEXT,
    ExchangeType           TEXT,
    ProductID              TEXT,
    Direction              INT,
    Mode                   INT,
    HedgeFlag              INT,
    OCFlag                 INT,
    BaseSize               REAL,
    MinSustainSize         REAL,
    IsUseSustainPriceDepth BOOLEAN,
    ToleranceTick          REAL,
    OrderCommand           INT,
    IsUsePriceDepth        BOOLEAN,
    PriceDepth             REAL,
    MinMoveTick            REAL,
    ActiveRegion           REAL,
    IsUseStopLossTick      BOOLEAN,
    StopLossTick           REAL,
    IsUseTimeTick          BOOLEAN,
    TimeTick               REAL,
    StopPriceType          INT,
    IsBaseSizeTrade        BOOLEAN
);

-- Trade commands of the local command frame and their leg orders (LocalTradeCmdService).
CREATE TABLE IF NOT EXISTS tradecmd (
    account              TEXT,
    CmdId                TEXT,
    InitDate             INT,
    Sequence             INT,
    PositionStr          TEXT,
    UserID               TEXT,
    MTSystemID           TEXT,
    MTBrokerID           TEXT,
    OperatorID           TEXT,
    AccountID            TEXT,
    ProdAccount          TEXT,
    CombiNo              TEXT,
    TraderId             TEXT,
    ExchangeType         TEXT,
    EntrustCode          TEXT,
    ProductID            TEXT,
    EntrustBs            INT,
    EntrustKp            INT,
    HedgeType            INT,
    EntrustAmount        REAL,
    EntrustPrice         REAL,
    Remark               TEXT,
    StrategyKey          TEXT,
    ExtraParamLen        INT,
    ExtraParam           BLOB,
    TriggerID            TEXT,
    TriggerExtraParamLen INT,
    TriggerExtraParam    BLOB,
    "Key"                TEXT,
    StrategyInfo         TEXT,
    MessageExtraParamLen INT,
    MessageExtraParam    BLOB,
    RequestID            INT,
    ErrorNo              INT,
    ErrorInfo            TEXT,
    RunStatus            INT,
    IsServer             BOOLEAN,
    StrategyStatus       INT,
    Message              TEXT,
    OrderDate            INT,
    OrderTime            INT,
    TradeAmount          INT,
    TradePrice           REAL,
    CancelAmount         INT,
    UpdateTime           INT,
    ContingentInfo       TEXT
);

-- A leg order is kept once per ChildCmdId and updated as its reports come in; id is its position.
CREATE TABLE IF NOT EXISTS tradecmdentrust (
    id               INTEGER PRIMARY KEY AUTOINCREMENT,
    account          TEXT,
    CmdId            TEXT,
    ChildCmdId       TEXT,
    EntrustNo        INT,
    SessionNo        INT,
    SerialNo         INT,
    EntrustReference TEXT,
    ConfirmId        TEXT,
    FundAccount      TEXT,
    ExchangeType     TEXT,
    EntrustCode      TEXT,
    EntrustBs        INT,
    EntrustKp        INT,
    Hedge            INT,
    EntrustPrice     REAL,
    EntrustAmount    INT,
    BusinessAmount   INT,
    WithdrawAmount   INT,
    EntrustStatus    INT,
    InitDate         INT,
    EntrustTime      INT,
    ErrorMessage     TEXT
);
