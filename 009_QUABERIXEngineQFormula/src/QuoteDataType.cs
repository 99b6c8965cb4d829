/*
 * Each quote field gets a distinct power of two, so fields occupy separate bits and can be
 * combined with bitwise OR.
 */
namespace QUABERIX.Engine.QFormula
{
    public enum QuoteDataType
    {
        DATATYPE_DATE = 1,
        DATATYPE_TIME = 2,
        DATATYPE_OPEN = 4,
        DATATYPE_HIGH = 8,
        DATATYPE_LOW = 16,
        DATATYPE_CLOSE = 32,
        DATATYPE_VOL = 64,
        DATATYPE_AMOUNT = 128,
    }
}
