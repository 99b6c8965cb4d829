namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 组合代码表（COMBCODE）的语句、参数名和列名
    /// </summary>
    public static class SQL
    {
        public const string InsertCombCode = "INSERT INTO COMBCODE (ACCOUNT, COMBINAINSTRUMENTID, CODENAME, SYSTEMCODE) VALUES (@Account, @CombCodeId, @CodeName, @CombType)";
        public const string SelectCode = "SELECT * FROM COMBCODE WHERE ACCOUNT = @Account";
        public const string DeleteCombHq = "DELETE FROM COMBCODE WHERE ACCOUNT = @Account AND COMBINAINSTRUMENTID = @CombCodeId AND CODENAME = @CodeName AND SYSTEMCODE = @CombType";
        public const string UpdateCombHq = "UPDATE COMBCODE SET CODENAME = @NewCodeName, SYSTEMCODE = @NewCombType WHERE ACCOUNT = @Account AND COMBINAINSTRUMENTID = @CombCodeId";

        // Parameter names.
        public const string Account = "@Account";
        public const string CombCodeId = "@CombCodeId";
        public const string CodeName = "@CodeName";
        public const string CombType = "@CombType";
        public const string NewCodeName = "@NewCodeName";
        public const string NewCombType = "@NewCombType";

        // Column names.
        public const string Codename = "CODENAME";
        public const string SystemCode = "SYSTEMCODE";
        public const string CombinaInstrumentID = "COMBINAINSTRUMENTID";

        /// <summary>
        /// 语句执行失败时的日志文本
        /// </summary>
        public static string GetException(string sql)
        {
            return "执行SQL失败: " + sql;
        }
    }
}
