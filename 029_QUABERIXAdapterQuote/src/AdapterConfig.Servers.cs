/*
 * Plain settable classes that hold adapter settings: routing entries, log settings, server
 * connections with credentials, and the markets and backup endpoints each server carries. Server
 * nests a list of Market, a list of BackupConnect and a two-level string dictionary; the classes
 * store values only and check nothing.
 */
using System;
using System.Collections.Generic;

namespace QUABERIX.Adapter.Quote
{
    public class Router
    {
        public string Func { get; set; }
        public string AdapterId { get; set; }
        public string ServerId { get; set; }
    }

    public class Log
    {
        public string Path { get; set; }
        public int LogLevel { get; set; }
    }

    public class Server
    {
        public string Id { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string ServerName { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string AuthId { get; set; }
        public string UserToken { get; set; }
        /// <summary>
        /// Defaults to L1 so a server entry that leaves the quote level unset still gets a
        /// defined depth.
        /// </summary>
        public QUABERIX.Common.Models.QuoteLevel QuoteLevel { get; set; } = Common.Models.QuoteLevel.L1;
        /// <summary>
        /// Has no initializer, so it stays null rather than empty until a value is assigned; the
        /// same holds for CustomData and BackupConnects.
        /// </summary>
        public List<Market> Markets { get; set; }
        public Dictionary<string, Dictionary<string, string>> CustomData { get; set; }
        public string AppKey { get; set; }
        public string AppSecret { get; set; }
        /// <summary>
        /// Defaults to zero when left unset.
        /// </summary>
        public int ReconnRetries { get; set; }
        public List<BackupConnect> BackupConnects { get; set; }
    }

    public class Market
    {
        public string MIC { get; set; }
        public string Describe { get; set; }
        public string MarketType { get; set; }
        public bool IsSelected { get; set; }
        public bool UseMarketCode { get; set; }
    }

    public class BackupConnect
    {
        public string IP { get; set; }
        public int Port { get; set; }
    }
}
