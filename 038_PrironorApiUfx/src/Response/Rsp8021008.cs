/*
 * Holds one parsed reply: a request ID, an error number and error text, and six data fields that
 * Parser reads from a T2 unpacker. Parser assigns only the data fields, each from a separate
 * T2Defs key, so RequestID, ErrorNo and ErrorInfo keep the values assigned to them outside Parser.
 * BranchNo is the only numeric data field, and the other five are strings.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021008 : IApiRsp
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


        private int _BranchNo;
        public int BranchNo
        {
            get { return _BranchNo; }
            set { _BranchNo = value; }
        }


        private String _PtcombiNo;
        public String PtcombiNo
        {
            get { return _PtcombiNo; }
            set { _PtcombiNo = value; }
        }


        private String _CombiName;
        public String CombiName
        {
            get { return _CombiName; }
            set { _CombiName = value; }
        }


        private String _ProdAccount;
        public String ProdAccount
        {
            get { return _ProdAccount; }
            set { _ProdAccount = value; }
        }


        private String _ProductName;
        public String ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }


        private String _Remark;
        public String Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }


        /// <summary>
        /// Copies each field from the unpacker under its own key. It passes "" as the default for
        /// the five strings and 0 for BranchNo. Calling Parser again overwrites all six data
        /// properties and does not touch the reply-status properties.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BranchNo = unPacker.GetInt(T2Defs.ML_INT_906, 0);

            PtcombiNo = unPacker.GetStr(T2Defs.ML_CHR_2320, "");

            CombiName = unPacker.GetStr(T2Defs.ML_CHR_439, "");

            ProdAccount = unPacker.GetStr(T2Defs.ML_CHR_452, "");

            ProductName = unPacker.GetStr(T2Defs.ML_CHR_66962, "");

            Remark = unPacker.GetStr(T2Defs.ML_CHR_4409, "");
        }

    }
}
