using System;
using System.IO;
using Prironor.Business.Core;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Core.Tests
{
    /// <summary>
    /// The local store, opened as the start opens it before the login (BusinessContext), new for each test run.
    /// </summary>
    public static class LocalStore
    {
        private static readonly Lazy<bool> opened = new Lazy<bool>(() =>
        {
            if (File.Exists(SqlService.DBFile))
            {
                File.Delete(SqlService.DBFile);
            }
            BusinessContext.GetInstance().InitBusinessContext();
            return true;
        });

        public static void Open()
        {
            _ = opened.Value;
        }
    }
}
