using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// t2 解包器
    /// </summary>
    public interface IT2UnPacker : IDisposable
    {
        bool IsEOF { get; }
        bool IsEmpty { get; }
        void Open(Byte[] buffer);
        void Next();
        void SetCurrentDataset(string datasetName);
        int GetInt(string columnName);
        int GetInt(string columnName, int defaultValue);
        char GetChar(string columnName);
        char GetChar(string columnName, char defaultValue);
        string GetStr(string columnName);
        string GetStr(string columnName, string defaultValue);
        double GetDouble(string columnName);
        double GetDouble(string columnName, double defaultValue);
        Byte[] GetRaw(string columnName);
        Byte[] GetRaw(string columnName, Byte[] defaultValue);
    }
}
