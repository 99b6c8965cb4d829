/*
 * Describes one product account with its name, fund account, broker id and an access platform type
 * code. Every member is an unchecked get/set pair over a private field.
 */
namespace Prironor.DataModel.Rsponse
{   
    public class RspProduct
    {
        private  string _ProdAccount    ;

        public  string ProdAccount
        {
            get { return _ProdAccount  ;}
            set { _ProdAccount = value ;}
        }
                 
        private  string _ProductName    ;

        public  string ProductName
        {
            get { return _ProductName  ;}
            set { _ProductName = value ;}
        }
                 
        /// <summary>
        /// GetUserKey builds its key from this value alone, so two products with the same fund
        /// account get the same key.
        /// </summary>
        private  string _FundAccount    ;

        public  string FundAccount
        {
            get { return _FundAccount  ;}
            set { _FundAccount = value ;}
        }
                 
        private  string _BrokerId       ;

        public  string BrokerId
        {
            get { return _BrokerId  ;}
            set { _BrokerId = value ;}
        }
                 
        /// <summary>
        /// If never set, this holds '\0' rather than a printable code.
        /// </summary>
        private  char   _AccessPlatType ;

        public  char AccessPlatType
        {
            get { return _AccessPlatType  ;}
            set { _AccessPlatType = value ;}
        }
    }
}
