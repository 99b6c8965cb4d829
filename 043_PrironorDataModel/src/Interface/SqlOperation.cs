/*
 * Bundles an account, an arbitrary object and two kind values into one unit, built either fully
 * through the four-argument constructor or empty and filled later through the setters.
 */
namespace Prironor.DataModel.Interface
{
    public class SqlOperation
    {
        public string account { get; set; }

        public object obj { get; set; }
        public SqlType flagtype { get; set; }
        public ObjType OperationType { get; set; }
        public SqlOperation(string Account, object Obj, SqlType sqltype, ObjType objtype)
        {
            this.account = Account;
            this.obj = Obj;
            this.flagtype = sqltype;
            this.OperationType = objtype;
        }
        /// <summary>
        /// Leaves every property at its default, so the account and object stay null until set.
        /// </summary>
        public SqlOperation()
        {

        }
    }
}
