/*
 * Declares a callback signature carrying an error number, stock code, market, counts and dates.
 */
namespace QUABERIX.Engine.BackTesting.Fly
{
    public delegate void CallbackFunction(int errorNo, string stockCode, int market, int recordCount, int peroid, int totalRecordCount, int startDate, int endDate);
}
