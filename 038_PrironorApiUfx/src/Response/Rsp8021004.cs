/*
 * Holds one parsed reply: a request ID, an error number and error text, plus six data fields that
 * Parser copies out of a T2 unpacker. Parser fills only the six data fields, each from its own
 * T2Defs key. It leaves RequestID, ErrorNo and ErrorInfo as they were, so those keep whatever
 * value is assigned to them outside Parser. The record has one int field (Amount), one char field
 * (PowerType) and four string fields.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021004 : IApiRsp
    {
        private int _RequestID;
        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        private int _ErrorNo;
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        private String _ErrorInfo;
        public String ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        private String _ModelCode;
        public String ModelCode
        {
            get { return _ModelCode; }
            set { _ModelCode = value; }
        }


        private String _ExchangeType;
        public String ExchangeType
        {
            get { return _ExchangeType; }
            set { _ExchangeType = value; }
        }


        private String _StockCodeReset;
        public String StockCodeReset
        {
            get { return _StockCodeReset; }
            set { _StockCodeReset = value; }
        }


        private String _StockName;
        public String StockName
        {
            get { return _StockName; }
            set { _StockName = value; }
        }


        private int _Amount;
        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }


        private char _PowerType;
        public char PowerType
        {
            get { return _PowerType; }
            set { _PowerType = value; }
        }


        /// <summary>
        /// Reads the six fields in a fixed order, one call per key. The string reads pass "" as the
        /// default, Amount passes 0, and PowerType passes a space character. Calling Parser again
        /// overwrites all six properties and leaves the three reply-status properties unchanged.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ModelCode = unPacker.GetStr(T2Defs.ML_CHR_719, "");

            ExchangeType = unPacker.GetStr(T2Defs.ML_CHR_520, "");

            StockCodeReset = unPacker.GetStr(T2Defs.ML_CHR_65517, "");

            StockName = unPacker.GetStr(T2Defs.ML_CHR_124, "");

            Amount = unPacker.GetInt(T2Defs.ML_INT_482, 0);

            PowerType = unPacker.GetChar(T2Defs.ML_STRIKE_MARK, ' ');
        }

    }
}
