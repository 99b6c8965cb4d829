/*
 * Declares a row cursor over a tabular result. Column metadata is read by column number, typed
 * values are read from the columns, and Next moves through the rows while IsEOF and IsEmpty report
 * the cursor's state.
 */
using System;

namespace Prironor.Api.Ufx.Comm
{
    public interface IT2ResultSet
    {
        Int32 ColumnCount { get; }
        bool WasNull { get; }
        bool IsEOF { get; }
        bool IsEmpty { get; }
        /// <summary>
        /// Name, type, scale and width are looked up only by column number, and FindColIndex maps a
        /// column name to an Int32 index for these calls.
        /// </summary>
        string GetColName(Int32 columnNo);
        sbyte GetColType(Int32 columnNo);
        Int32 GetColScale(Int32 columnNo);
        Int32 GetColWidth(Int32 columnNo);
        Int32 FindColIndex(string columnName);
        Int32 FindColIndex(string columnName, Boolean throwException);
        /// <summary>
        /// Each value type has four overloads: by column number or by column name, each with or
        /// without a fallback value of the same type.
        /// </summary>
        Int32 GetIntByIndex(Int32 columnNo);
        Int32 GetInt(string columnName);
        Int32 GetIntByIndex(Int32 columnNo, int defaultValue);
        Int32 GetInt(string columnName, int defaultValue);
        char GetCharByIndex(Int32 columnNo);
        char GetChar(string columnName);
        char GetCharByIndex(Int32 columnNo, char defaultValue);
        char GetChar(string columnName, char defaultValue);
        string GetStrByIndex(Int32 columnNo);
        string GetStr(string columnName);
        string GetStrByIndex(Int32 columnNo, string defaultValue);
        string GetStr(string columnName, string defaultValue);
        double GetDoubleByIndex(Int32 columnNo);
        double GetDouble(string columnName);
        double GetDoubleByIndex(Int32 columnNo, double defaultValue);
        double GetDouble(string columnName, double defaultValue);
        byte[] GetRawByIndex(Int32 columnNo);
        byte[] GetRaw(string columnName);
        byte[] GetRawByIndex(Int32 columnNo, byte[] defaultValue);
        byte[] GetRaw(string columnName, byte[] defaultValue);
        void Next();
    }
}
