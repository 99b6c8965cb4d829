using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 按列名存取对象：表的每一列存对象中同名（不分大小写）的公有属性或字段，account列存账户。
    /// </summary>
    /// <remarks>
    /// Chars and enums are stored as their numbers. A column the object has no member for is left
    /// out of a write, and a NULL column leaves the member as the new object had it.
    /// </remarks>
    internal static class SqlRows
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        /// <summary>
        /// 表的列名
        /// </summary>
        internal static List<string> Columns(SQLiteConnection conn, string table)
        {
            List<string> columns = new List<string>();
            using (SQLiteCommand command = new SQLiteCommand("select name from pragma_table_info(@table)", conn))
            {
                command.Parameters.AddWithValue("@table", table);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(0));
                    }
                }
            }
            return columns;
        }

        /// <summary>
        /// 插入一行，返回插入的行数
        /// </summary>
        internal static int Insert(SQLiteConnection conn, string table, string account, object obj)
        {
            List<string> columns = Columns(conn, table).Where(c => IsAccount(c) || Member(obj.GetType(), c) != null).ToList();
            string sql = $"insert into {table} (\"{string.Join("\", \"", columns)}\") values (@{string.Join(", @", columns)})";
            return Execute(conn, sql, account, obj, columns);
        }

        /// <summary>
        /// 更新账户下key列与对象相同的行的给定列，返回更新的行数
        /// </summary>
        internal static int Update(SQLiteConnection conn, string table, string account, object obj, string key, IEnumerable<string> columns)
        {
            List<string> set = columns.Where(c => !IsAccount(c) && !c.Equals(key, StringComparison.OrdinalIgnoreCase) && Member(obj.GetType(), c) != null).ToList();
            string sql = $"update {table} set {string.Join(", ", set.Select(c => $"\"{c}\" = @{c}"))} where account = @account and \"{key}\" = @{key}";
            return Execute(conn, sql, account, obj, set.Concat(new[] { "account", key }));
        }

        /// <summary>
        /// 查询：每行一个新建的对象，各列写入同名成员；parameters为参数名与值交替
        /// </summary>
        internal static List<T> Select<T>(SQLiteConnection conn, Func<T> create, string sql, params object[] parameters)
        {
            List<T> rows = new List<T>();
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                for (int i = 0; i + 1 < parameters.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                }
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T row = create();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            MemberInfo member = IsAccount(reader.GetName(i)) ? null : Member(typeof(T), reader.GetName(i));
                            if (member != null && !reader.IsDBNull(i))
                            {
                                Set(member, row, reader.GetValue(i));
                            }
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        private static int Execute(SQLiteConnection conn, string sql, string account, object obj, IEnumerable<string> names)
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                foreach (string name in names)
                {
                    command.Parameters.AddWithValue("@" + name, IsAccount(name) ? account : ToDb(Get(Member(obj.GetType(), name), obj)));
                }
                return command.ExecuteNonQuery();
            }
        }

        private static bool IsAccount(string column)
        {
            return column.Equals("account", StringComparison.OrdinalIgnoreCase);
        }

        private static MemberInfo Member(Type type, string name)
        {
            return (MemberInfo)type.GetProperty(name, Flags) ?? type.GetField(name, Flags);
        }

        private static object Get(MemberInfo member, object obj)
        {
            return member is PropertyInfo property ? property.GetValue(obj) : ((FieldInfo)member).GetValue(obj);
        }

        private static void Set(MemberInfo member, object obj, object value)
        {
            Type type = member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
            if (type.IsEnum)
            {
                value = Enum.ToObject(type, Convert.ToInt64(value));
            }
            else if (type == typeof(char))
            {
                value = (char)Convert.ToInt32(value);
            }
            else if (!type.IsInstanceOfType(value))
            {
                value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            if (member is PropertyInfo setter)
            {
                setter.SetValue(obj, value);
            }
            else
            {
                ((FieldInfo)member).SetValue(obj, value);
            }
        }

        private static object ToDb(object value)
        {
            if (value is Enum)
            {
                return Convert.ToInt64(value);
            }
            return value is char c ? (int)c : value;
        }
    }
}
