namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易所标识 (codes of the display dictionary; they must not be "1", "2", "5" to "8", "C" or "T")
    /// </summary>
    public enum ExchangeId
    {
        HGE = 'A', //黄金
        SGE = 'B', //白银
        XHE = 'D',
        WH = 'E',
        WHE = 'F',
        SE = 'G',
        SHFE = 'H', //上期所
        DCE = 'I', //大商所
        CFFEX = 'J', //中金所
        SICE = 'K',
        TE = 'L',
        CZCE = 'M', //郑商所
        CE = 'N',
        FDCE = 'O',
        FCE = 'P',
        FG = 'Q',
        SHSE = 'R',
        SSE = 'S', //上交所
        SZSE = 'U', //深交所
        CSRCSZ = 'V',
        CSRCSH = 'W',
        NEEQ = 'X', //新三板
        ALL = 'Y', //全部
        CHEM = 'Z',
        TT = 'a'
    }
}
