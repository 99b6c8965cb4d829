namespace QUABERIX.Common.Models
{    
    using System;
    ///<summary>
    ///Quote Data F10TXT/txtformat10,txtformat11 txtformat10,11
    ///</summary>
    public class F10TXT
    {        
       //int   'Date:
       private Int32  _mDate;
        //int   'Time:
        private Int32  _mTime;
        //long   'F10FilePK:F10TXT業務記號 F10TXT業務記號
        private Int64  _mF10FilePK;
        //string   'F10Title:文件標題 文件標題
        private string _mF10Title;         
        // 1=證券 2=期權 3=證券期權 4=新股認購 5=銀色新股 0 10=外匯百貨 ;F10Market:
       private Int32  _mF10Market;
        //int   'F10Group:文種 文種
        private Int32  _mF10Group;
        // 出錯代碼 : 00=正常 ; 01=數據無效 ; 02=數據格式錯誤 ; 03=指令無法執
        // 行 ; 04=該證券代碼無數據 ; 05=該證券代碼無效 ; 06=該證券代碼不存
        // 在  07=暫無某些數據 ; 99=其他錯誤 ;ErrorNo:出錯代碼
       private Int32  _mErrorNo;
       
       //內容
       private string _mOriginalData;

        /// <summary>
        /// 日期
        /// </summary>        
        public Int32  Date
        {
            // Date and Time are plain integers with no parsing or range check here. An unset
            // record reports 0 for both.
            get { return this._mDate; }
            set { this._mDate = value; }
        }
        
        /// <summary>
        /// 時間
        /// </summary>       
        public Int32  Time
        {
            get { return this._mTime; }
            set { this._mTime = value; }
        }
        
        /// <summary>
        /// F10文件的主鍵
        /// </summary>    
        public Int64  F10FilePK 
        {
            get { return this._mF10FilePK; }
            set { this._mF10FilePK = value; }
        }
        
        /// <summary>
        /// f10文件標題
        /// </summary>      
        public string F10Title 
        {
            // F10Title and OriginalData are strings with no default value, so a record that was
            // never filled returns null here and not an empty string; display code should check
            // before it measures or splits the text.
            get { return this._mF10Title; }
            set { this._mF10Title = value; }
        }
        
        /// <summary>
        /// 1=證券 2=期權 3=證券期權 4=新股認購 5=銀色新股 0 10=外匯百貨
        /// </summary>       
        public Int32  F10Market
        {
            // The setter accepts any integer. Codes outside the listed market values are stored
            // unchanged, so callers that switch on this value need a default branch.
            get { return this._mF10Market; }
            set { this._mF10Market = value; }
        }
        
        /// <summary>
        /// 文種
        /// </summary>     
        public Int32  F10Group
        {
            get { return this._mF10Group; }
            set { this._mF10Group = value; }
        }
        
        /// <summary>
        /// 錯誤碼
        /// </summary>     
        public Int32  ErrorNo 
        {
            // The listed codes are two-digit strings such as 01, but the value is held as an
            // integer, so 01 reads back as 1. Zero is both the normal code and the default of a
            // new record, so a record that was never filled looks like a success.
            get { return this._mErrorNo; }
            set { this._mErrorNo = value; }
        }
        
        /// <summary>
        /// F10原始數據
        /// </summary>     
        public string OriginalData
        {
            get { return this._mOriginalData; }
            set { this._mOriginalData = value; }
        }
    }
}
