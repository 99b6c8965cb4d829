/*
 * Shows offset results and offset serial records for a selected account, and lets the user
 * re-query, switch accounts, open a settings dialog and send an offset action. The constructor
 * loads the accounts from ClientService, picks the current user's account (or the first one) and
 * subscribes four ClientService events. UnLoadedCommand removes the same four handlers; until it
 * runs, those events hold a reference to this instance. ReqQry empties both lists and sends both
 * queries, and the replies come back through the Rsp handlers. Those handlers marshal onto the UI
 * dispatcher and add only records not already listed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System.Windows;
using Prironor.Plugin.Trade.View;
using Prironor.Common.Public;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class HedgingInfoVM : ValidationData
    {

        private ObservableCollection<RspOptOffsetResultQry> _hedgResultList = new ObservableCollection<RspOptOffsetResultQry>();
        private ObservableCollection<RspOptOffsetSerialQry> _hedgWaterList = new ObservableCollection<RspOptOffsetSerialQry>();
        private List<UserBase> _bindUserBases;
        /// <summary>
        /// Public field. Writing it directly skips the BindUserBase change notification, so the
        /// view will not update.
        /// </summary>
        public UserBase _bindUserBase;

        public ObservableCollection<RspOptOffsetResultQry> HedgResultList
        {
            get { return _hedgResultList; }
            set { this._hedgResultList = value; }
        }

        public ObservableCollection<RspOptOffsetSerialQry> HedgWaterList
        {
            get { return _hedgWaterList; }
            set { this._hedgWaterList = value; }
        }

        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                _bindUserBase = value;
                NotifyPropertyChange("BindUserBase");
            }
        }

        public List<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set { this._bindUserBases = value; }
        }

        private RspOptOffsetResultQry _optOffsetResultInfo;

        public RspOptOffsetResultQry OptOffsetResultInfo
        {
            get { return _optOffsetResultInfo; }
            set
            {
                _optOffsetResultInfo = value;
                NotifyPropertyChange("OptOffsetResultInfo");
            }
        }
        private RspOptOffsetSerialQry _optOffsetSerialInfo;

        public RspOptOffsetSerialQry OptOffsetSerialInfo
        {
            get { return _optOffsetSerialInfo; }
            set
            {
                _optOffsetSerialInfo = value;
                NotifyPropertyChange("OptOffsetSerialInfo");
            }
        }

        public HedgingInfoVM()
        {
            // The account list is copied into a new list. If it is empty, BindUserBase stays null
            // and later queries pass a null user.
            BindUserBases = new List<UserBase>(ClientService.GetInstance().GetAllUsers());


            var currentuser = ClientService.GetInstance().CurUserBase;
            if (currentuser != null)
            {
                // Accounts are matched by AccountID. With no current user, or no match, the first
                // account is used instead.
                var bindUserBases = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (bindUserBases != null)
                {
                    BindUserBase = bindUserBases;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }


            // These subscriptions are paired one for one with the removals in UnLoadedCommand, so
            // any handler added here must also be removed there.
            ClientService.GetInstance().RspOptOffsetResultQryNotify += RspOffsetResultQry;
            ClientService.GetInstance().RspOptOffsetSerialQryNotify += RspOffsetSerialQry;
            ClientService.GetInstance().SetOptOffseResultFieldNotify += PushOffset;

            ClientService.GetInstance().RspOptOffsetActionNotify += RspOptOffsetAction;

        }
        #region Command

        /// <summary>
        /// Each read of the property builds a new command. The parameter is cast with "as", so a
        /// parameter that is not a UserBase reaches ReqQry as null.
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return
                new RelayCommand<object>(t =>
                {
                    switchAccount(t as UserBase);
                }
                        );
            }
        }
        /// <summary>
        /// Queries for the given user only. It does not set BindUserBase, so later refreshes and
        /// DeleteInfo keep using whatever BindUserBase holds.
        /// </summary>
        public void switchAccount(UserBase user)
        {
            ReqQry(user);
        }

        public ICommand LoadedCommand
        {
            get
            {
                return
                new RelayCommand(() =>
                {
                    ReqQry(BindUserBase);
                }
                        );
            }
        }
        public ICommand RefreshSwapInfoCommand
        {
            get
            {
                return
                new RelayCommand(() =>
                {
                    ReqQry(BindUserBase);
                }
                       );
            }
        }

        /// <summary>
        /// Both lists are cleared before the queries go out. The duplicate checks in the reply
        /// handlers therefore compare only against replies received since this clear. Because it
        /// touches bound collections, callers run it on the UI thread: the commands do, and
        /// PushOffset goes through the dispatcher.
        /// </summary>
        public void ReqQry(UserBase user)
        {
            HedgWaterList.Clear();
            HedgResultList.Clear();
            ReqOptOffsetSerialQry reqset = new ReqOptOffsetSerialQry();
            ClientService.GetInstance().ReqOptOffsetSerialQry(reqset,user);
            ReqOptOffsetResultQry reqresult = new ReqOptOffsetResultQry();
            ClientService.GetInstance().ReqOptOffsetResultQry(reqresult,user);
        }

        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                                         {
                                             // The four removals must match the handlers added in
                                             // the constructor exactly.
                                             UcfContext.EventAggregator.Unsubscribe(this);
                                             ClientService.GetInstance().RspOptOffsetResultQryNotify -= RspOffsetResultQry;
                                             ClientService.GetInstance().RspOptOffsetSerialQryNotify -= RspOffsetSerialQry;
                                             ClientService.GetInstance().SetOptOffseResultFieldNotify -= PushOffset;
                                             ClientService.GetInstance().RspOptOffsetActionNotify -= RspOptOffsetAction;
                                         }
                                        );
            }
        }

        /// <summary>
        /// Opens the settings window with no preset entry, as a modal dialog owned by the main
        /// window. ShowDialog blocks until that window closes.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                return
                 new RelayCommand(() =>
                 {
                     var setting = HedgingsettingVM.GetInstance();
                     HedgingsettingView warWindow = new HedgingsettingView();
                     warWindow.setInfo(null);
                     warWindow.Owner = PBoxContext.MainWindow;
                     warWindow.Topmost = true;
                     warWindow.ShowDialog();
                 }
                        );
            }
        }
        /// <summary>
        /// Null is ignored. The request is built from the exchange type, code and offset type of
        /// the record and is sent under BindUserBase, not under the record's own FundAccount. Its
        /// reply is handled by RspOptOffsetAction.
        /// </summary>
        public void DeleteInfo(RspOptOffsetResultQry value)
        {
            if (value == null)
            {
                return;
            }
            ReqOptOffsetAction req = new ReqOptOffsetAction();
            req.FutuExchType = value.FutuExchType;
            req.FutuCode = value.FutuCode;
            req.OffsetType = value.OffsetType;
            
            ClientService.GetInstance().ReqOptOffsetAction(req,BindUserBase);
        }
        public ICommand RefreshsetinfoCommand
        {
            get
            {
                return
                new RelayCommand(() =>
                {
                    ReqQry(BindUserBase);
                }
                       );
            }
        }

        #endregion

        #region Rsp
        /// <summary>
        /// Records that are null or have a null FutuCode are dropped. The add is posted to the
        /// dispatcher because the collection is bound to the view and must change on the UI thread.
        /// A record is appended only if no listed record has the same EntrustNo.
        /// </summary>
        public void RspOffsetSerialQry(RspOptOffsetSerialQry value)
        {
            if (value == null || value.FutuCode == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (HedgWaterList.FirstOrDefault(x => x.EntrustNo == value.EntrustNo) == null)
                {
                    HedgWaterList.Add(value);
                }
            }));
        }

        /// <summary>
        /// A result is treated as a duplicate when code, amount, offset type, exchange type and
        /// fund account all match. For example, a second reply equal on those five fields is
        /// dropped even if its other fields differ. New results go to index 0, so the latest
        /// arrival shows first.
        /// </summary>
        public void RspOffsetResultQry(RspOptOffsetResultQry value)
        {
            if (value == null || value.FutuCode == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (HedgResultList.FirstOrDefault(x => x.FutuCode == value.FutuCode &&
                x.EntrustAmount == value.EntrustAmount &&
                x.OffsetType == value.OffsetType &&
                x.FutuExchType == value.FutuExchType &&
                x.FundAccount == value.FundAccount) == null)
                {
                    HedgResultList.Insert(0, value);
                }
            }));
        }

        /// <summary>
        /// ErrorNo 0 means success and only writes a log entry. Any other value plays the failure
        /// sound and logs ErrorInfo. Neither list is changed here.
        /// </summary>
        public void RspOptOffsetAction(RspOptOffsetAction value)
        {
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(
                 ResourceUtility.LoadString("IDS_MSG_BUSSNETREQUESTSUCCEED") + ResourceUtility.LoadString("IDS_STR_CODE") +
                 value.FutuCode + "," +
              ResourceUtility.LoadString("IDS_STR_FUNDACCOUNT") + ":" + value.FundAccount, "");
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(
                     ResourceUtility.LoadString("IDS_ERR_SETFAILED") +
                    ResourceUtility.LoadString("IDS_MSG_REQUESTFAILED") + ",\n" +
                     value.ErrorInfo, "");
            }
        }
        /// <summary>
        /// A push does not merge the record. It reruns the full query for BindUserBase on the
        /// dispatcher, and that clears both lists and refills them from the replies.
        /// </summary>
        public void PushOffset(RspOptOffsetSerialQry value)
        {
            if (value == null || value.FutuCode == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                ReqQry(BindUserBase);
            }));
        }

        #endregion

    }
}
