/*
 * Holds the one application-wide business context. Its initialization first creates or upgrades
 * the local SQLite quote database file. It then starts the SQL queue service with its trade-data
 * and callback services, and finally the historical quote service. Exceptions from these steps are
 * logged, not passed on. It also carries a settable list of pre-close notices.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.Persistence;
using Prironor.Persistence.Database.SqlLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.Api.HQAPI.Services;

namespace Prironor.Business.Core
{
    /// <summary>
    /// 业务上下文
    /// </summary>
    public class BusinessContext
    {

        /// <summary>
        /// Created lazily by GetInstance; the private constructor leaves GetInstance as the only
        /// way to get an instance.
        /// </summary>
        private static BusinessContext _instance = null;

        private BusinessContext()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitBusinessContext()
        {
            try
            {
                // The database file is created or upgraded before the SQL queue service and quote
                // service are started, so both start against a database that exists.
                UpdateDb();
                SqlQueueService.GetInstance().InitSqlService(Services.ProtfTradDataService.GetProtfTradInstance(), Services.SqlCallbackService.GetInstance());//顺序
                HQServiceMgr.GetInstance().InitHisHqService();

            }
            catch (Exception ex)
            {

                // Any exception stops the remaining steps: if UpdateDb throws, neither the SQL
                // queue nor the historical quote service is initialized, and the caller gets no
                // error.
                NLogger.LogSysError(ex, "BusinessContext初始化时异常");
            }

        }



        /// <summary>
        /// Removes this instance's subscriptions from the shared event aggregator when the object
        /// is finalized.
        /// </summary>
        ~BusinessContext()
        {
            //dispose
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// The first call creates the instance and later calls return that same object.
        /// </summary>
        public static BusinessContext GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BusinessContext();
            }
            return _instance;
        }

        public void UpdateDb()
        {
            // The relative path is resolved against the process's current directory, so the result
            // depends on the working directory the application was started in.
            if (!File.Exists("executable/mtgoodsn/protQuoteData.db3"))
            {
                CreateDBService createDBService = new CreateDBService();
                createDBService.CreateDB();
            }

            // Checked again so the upgrade runs on a file that already existed or was just
            // created, and is skipped if creation left no file.
            if (File.Exists("executable/mtgoodsn/protQuoteData.db3"))
            {
                UpDataDBService upDataDBService = UpDataDBService.GetInstance();
                upDataDBService.UpDataDB();
            }

        }

        /// <summary>
        /// Null until a list is assigned through the property.
        /// </summary>
        private List<PreCloseNotice> _PreCloseNotices;
        /// <summary>
        /// 预卸载
        /// </summary>
        public List<PreCloseNotice> PreCloseNotices
        {
            get
            {
                return _PreCloseNotices;
            }
            set
            {
                _PreCloseNotices = value;
            }

        }

        public void AddPreCloseNotice(string key, string title, string msg, MessageBoxButton btn)
        {
            // A null, empty or whitespace key makes the call return at once.
            if (string.IsNullOrWhiteSpace(key))
                return;

            var notice = new PreCloseNotice()
            {
                PrimaryKey = key,
                Caption = title,
                Message = msg,
                MsgBtn = btn
            };
        }

        public void DelPreCloseNotice(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                return;
        }
    }

}
