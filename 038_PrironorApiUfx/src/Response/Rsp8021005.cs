/*
 * Describes a reply that holds only a request ID, an error number and error text. Parser reads
 * nothing from the unpacker, so these three values keep whatever is assigned to them outside
 * Parser.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021005 : IApiRsp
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


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }

    }
}
