// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0), which is not served as a
// package. It carries only the members this program calls and hands the work on to SQLite
// through Mono.Data.Sqlite. The program's SQL stays in SQL CE's dialect; this file translates it:
// INT IDENTITY(1,1) PRIMARY KEY, GETDATE(), sp_rename 'a', 'b', @@IDENTITY,
// INFORMATION_SCHEMA.TABLES / .COLUMNS, [bracketed] names, case-insensitive text columns, and
// ALTER TABLE ... ADD of a column whose default is GETDATE(); like SQL CE it refuses the COLUMN
// keyword after ADD, which SQLite would take. Values come back as SQL CE's types
// (INT Int32, BIGINT Int64, DECIMAL/NUMERIC/MONEY decimal, BIT bool, DATETIME DateTime,
// NVARCHAR/NTEXT string, COUNT(*) and other whole-number expressions Int32).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        DeleteCorruptedRows
    }

    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError, Exception innerException)
            : base(message, innerException)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; }

        internal static SqlCeException From(SqliteException e)
        {
            // Mono.Data.Sqlite puts "SQLite error" on a line of its own before SQLite's message.
            string message = e.Message;
            int newline = message.IndexOf('\n');
            if (newline >= 0 && message.StartsWith("SQLite error", StringComparison.Ordinal))
                message = message.Substring(newline + 1);
            return new SqlCeException(message, (int)e.ErrorCode, e);
        }

        internal static T Run<T>(Func<T> action)
        {
            try { return action(); }
            catch (SqliteException e) { throw From(e); }
        }
    }

    public sealed class SqlCeConnection : IDisposable
    {
        public SqlCeConnection(string connectionString)
        {
            Inner = new SqliteConnection("Data Source=" + DataSourceOf(connectionString));
        }

        /// <summary>
        /// SQL CE's keys are "Data Source" (the file, relative to the working directory) and
        /// options SQLite has no use for, such as Persist Security Info.
        /// </summary>
        internal static string DataSourceOf(string connectionString)
        {
            string file = null;
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file = part.Substring(eq + 1).Trim();
            }
            return file;
        }

        internal SqliteConnection Inner { get; }

        internal bool IsOpen => Inner.State == ConnectionState.Open;

        /// <summary>
        /// Opening a file that does not exist makes a new, empty SQLite database in this stub,
        /// unlike SQL CE, whose Open fails with a SqlCeException until SqlCeEngine.CreateDatabase
        /// has made the file.
        /// </summary>
        public void Open() => SqlCeException.Run(() => { Inner.Open(); return 0; });

        public Task OpenAsync()
        {
            Open();
            return Task.CompletedTask;
        }

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    public sealed class SqlCeParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Returns nothing in this stub, unlike SQL CE's AddWithValue, which returns the
        /// SqlCeParameter it added; the name and value are only kept in order and handed to each
        /// SqliteCommand built later.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Items.Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        private static readonly Regex AlterAdd = new Regex(
            @"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\w+)\s+ADD\s+(.*\bGETDATE\s*\(\s*\).*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // T-SQL's ADD takes the column definition straight after it; SQL CE fails to parse COLUMN.
        private static readonly Regex AddColumnKeyword = new Regex(
            @"^\s*ALTER\s+TABLE\s+(?:\[[^\]]+\]|\w+)\s+ADD\s+(COLUMN)\b",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string commandText;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            this.commandText = commandText;
            Connection = connection;
        }

        internal SqlCeConnection Connection { get; }

        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            Match keyword = AddColumnKeyword.Match(commandText);
            if (keyword.Success)
                throw new SqlCeException("There was an error parsing the query. [ Token line number = 1,Token line offset = "
                    + (keyword.Groups[1].Index + 1) + ",Token in error = COLUMN ]", 25501, null);
            return SqlCeException.Run(() =>
            {
                Match add = AlterAdd.Match(commandText);
                if (add.Success)
                    return AddColumnByRebuild(add.Groups[1].Value.Trim('[', ']'), SqlCeDialect.Translate(add.Groups[2].Value, true));
                using (var cmd = CreateInner(SqlCeDialect.Translate(commandText)))
                    return cmd.ExecuteNonQuery();
            });
        }

        public Task<int> ExecuteNonQueryAsync() => Task.FromResult(ExecuteNonQuery());

        public object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
                return reader.Read() ? reader.GetValue(0) : null;
        }

        public Task<object> ExecuteScalarAsync() => Task.FromResult(ExecuteScalar());

        public SqlCeDataReader ExecuteReader()
        {
            var cmd = CreateInner(SqlCeDialect.Translate(commandText));
            return new SqlCeDataReader(cmd, SqlCeException.Run(() => cmd.ExecuteReader()));
        }

        /// <summary>
        /// Has an empty body in this stub, unlike SQL CE, where disposing a command frees it. Each
        /// execution here builds its own SqliteCommand, and a reader frees the one it used when the
        /// reader is disposed.
        /// </summary>
        public void Dispose() { }

        private SqliteCommand CreateInner(string sql)
        {
            var cmd = new SqliteCommand(sql, Connection.Inner);
            foreach (var p in Parameters.Items)
                cmd.Parameters.AddWithValue(p.Key, p.Value);
            return cmd;
        }

        /// <summary>
        /// SQLite refuses to ADD a column whose default is not a constant, so the table is built
        /// again with the new column. Rows already there get NULL in it unless it is NOT NULL.
        /// </summary>
        private int AddColumnByRebuild(string table, string columnDefinition)
        {
            using (var tx = Connection.Inner.BeginTransaction())
            {
                string create = (string)Scalar("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", table);
                if (create == null)
                    throw new SqlCeException("The specified table does not exist. [ " + table + " ]", 0, null);

                var columns = new List<string>();
                using (var cmd = CreateInner("SELECT name FROM pragma_table_info(@t)"))
                {
                    cmd.Parameters.AddWithValue("@t", table);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) columns.Add("\"" + r.GetString(0) + "\"");
                }
                string old = "\"" + table + "__rebuild\"";
                string list = string.Join(", ", columns);
                string fill = Regex.IsMatch(columnDefinition, @"\bNOT\s+NULL\b", RegexOptions.IgnoreCase)
                    ? "INSERT INTO \"" + table + "\" (" + list + ") SELECT " + list + " FROM " + old
                    : "INSERT INTO \"" + table + "\" (" + list + ", " + Regex.Match(columnDefinition, @"^\s*(""[^""]+""|\w+)").Value.Trim() + ") SELECT " + list + ", NULL FROM " + old;

                Exec("ALTER TABLE \"" + table + "\" RENAME TO " + old);
                Exec(create.Substring(0, create.LastIndexOf(')')) + ", " + columnDefinition + ")");
                Exec(fill);
                Exec("DROP TABLE " + old);
                tx.Commit();
                return 0;
            }
        }

        private object Scalar(string sql, string table)
        {
            using (var cmd = CreateInner(sql))
            {
                cmd.Parameters.AddWithValue("@t", table);
                return cmd.ExecuteScalar();
            }
        }

        private void Exec(string sql)
        {
            using (var cmd = CreateInner(sql))
                cmd.ExecuteNonQuery();
        }
    }

    public sealed class SqlCeDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            this.command = command;
            this.inner = inner;
        }

        public bool Read() => SqlCeException.Run(() => inner.Read());

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < inner.FieldCount; i++)
                    if (string.Equals(inner.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                        return GetValue(i);
                throw new IndexOutOfRangeException(name);
            }
        }

        internal int FieldCount => inner.FieldCount;

        internal string GetName(int i) => inner.GetName(i);

        internal Type GetFieldType(int i) => SqlCeDialect.ClrType(inner.GetDataTypeName(i));

        internal object GetValue(int i) => SqlCeDialect.FromSqlite(inner.GetValue(i), inner.GetDataTypeName(i));

        public void Dispose()
        {
            inner.Dispose();
            command.Dispose();
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly SqlCeCommand selectCommand;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection))
        {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>Opens a closed connection for the read and closes it again, as SQL CE does.</summary>
        public int Fill(DataTable dataTable)
        {
            SqlCeConnection connection = selectCommand.Connection;
            bool opened = !connection.IsOpen;
            if (opened) connection.Open();
            try
            {
                using (SqlCeDataReader reader = selectCommand.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++) values[i] = reader.GetValue(i);
                        rows.Add(values);
                    }
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (dataTable.Columns.Contains(reader.GetName(i))) continue;
                        // An expression column has no declared type: it takes the type of its values.
                        Type type = reader.GetFieldType(i);
                        foreach (object[] values in rows)
                            if (type == null && !(values[i] is DBNull)) type = values[i].GetType();
                        dataTable.Columns.Add(reader.GetName(i), type ?? typeof(object));
                    }
                    // Every row is appended in this stub. SQL CE's Fill goes through the standard
                    // DataAdapter, which refreshes the row whose primary key matches. Here,
                    // filling a keyed table again with the same keys fails with a
                    // ConstraintException from Rows.Add.
                    foreach (object[] values in rows)
                    {
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < values.Length; i++) row[reader.GetName(i)] = values[i];
                        dataTable.Rows.Add(row);
                        row.AcceptChanges();
                    }
                    return rows.Count;
                }
            }
            finally
            {
                if (opened) connection.Close();
            }
        }

        public void Dispose() { }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>SQLite's counterpart of moving a file to the current format: write it anew.</summary>
        public void Upgrade() => Rebuild("VACUUM");

        /// <summary>
        /// Rebuilds the indexes and the file (in place when destinationConnectionString is null);
        /// a file too damaged to be read through fails with a SqlCeException.
        /// </summary>
        public void Repair(string destinationConnectionString, RepairOption options)
        {
            // The options argument is ignored in this stub. SQL CE's DeleteCorruptedRows drops
            // rows it cannot read, while REINDEX and VACUUM here remove no rows and fail on a file
            // they cannot read through.
            Rebuild("REINDEX");
            if (destinationConnectionString == null)
                Rebuild("VACUUM");
            else
                Rebuild("VACUUM INTO '" + SqlCeConnection.DataSourceOf(destinationConnectionString).Replace("'", "''") + "'");
        }

        public void Dispose() { }

        private void Rebuild(string sql)
        {
            using (var conn = new SqlCeConnection(connectionString))
            {
                conn.Open();
                SqlCeException.Run(() => new SqliteCommand(sql, conn.Inner).ExecuteNonQuery());
            }
        }
    }

    /// <summary>Turns SQL CE's SQL into SQLite's, and SQLite's values into SQL CE's types.</summary>
    internal static class SqlCeDialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        private static readonly Regex SpRename = new Regex(@"^\s*sp_rename\s+'([^']+)'\s*,\s*'([^']+)'\s*;?\s*$", Options);
        private static readonly Regex TableDefinition = new Regex(@"^\s*(CREATE|ALTER)\s+TABLE\b", Options);
        private static readonly Regex Identity = new Regex(@"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY\b", Options);
        private static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", Options);
        private static readonly Regex Brackets = new Regex(@"\[([^\]]*)\]", Options);
        private static readonly Regex TextType = new Regex(@"\b(NVARCHAR|NCHAR|NTEXT)\b(\s*\(\s*\d+\s*\))?", Options);

        // The declared type without its length, lower case, as SQL CE names it.
        private const string BaseType = "lower(trim(substr(c.type, 1, instr(c.type || '(', '(') - 1)))";

        private const string Tables =
            "(SELECT name COLLATE NOCASE AS TABLE_NAME FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!')";

        private const string Columns =
            "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, c.name COLLATE NOCASE AS COLUMN_NAME, " +
            "CASE " + BaseType + " WHEN 'integer' THEN 'int' WHEN 'decimal' THEN 'numeric' ELSE " + BaseType + " END AS DATA_TYPE " +
            "FROM sqlite_master AS m JOIN pragma_table_info(m.name) AS c WHERE m.type = 'table')";

        internal static string Translate(string sql) => Translate(sql, TableDefinition.IsMatch(sql));

        /// <summary>Rewrites everything outside '...' literals; tableDefinition adds SQL CE's case-insensitive text.</summary>
        internal static string Translate(string sql, bool tableDefinition)
        {
            Match rename = SpRename.Match(sql);
            if (rename.Success)
                return "ALTER TABLE \"" + rename.Groups[1].Value + "\" RENAME TO \"" + rename.Groups[2].Value + "\"";

            var result = new StringBuilder();
            int pos = 0;
            while (pos < sql.Length)
            {
                int quote = sql.IndexOf('\'', pos);
                if (quote < 0) quote = sql.Length;
                result.Append(TranslateCode(sql.Substring(pos, quote - pos), tableDefinition));
                if (quote == sql.Length) break;

                int end = quote + 1;
                while (end < sql.Length && (sql[end] != '\'' || (end + 1 < sql.Length && sql[end + 1] == '\'')))
                    end += sql[end] == '\'' ? 2 : 1;
                end = Math.Min(end + 1, sql.Length);
                result.Append(sql, quote, end - quote);
                pos = end;
            }
            return result.ToString();
        }

        private static string TranslateCode(string code, bool tableDefinition)
        {
            code = Brackets.Replace(code, "\"$1\"");
            code = Identity.Replace(code, "INTEGER PRIMARY KEY AUTOINCREMENT");
            if (tableDefinition)
                code = TextType.Replace(code, "$0 COLLATE NOCASE");
            code = GetDate.Replace(code, "(strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))");
            code = Regex.Replace(code, @"@@IDENTITY\b", "last_insert_rowid()", Options);
            code = Regex.Replace(code, @"\bINFORMATION_SCHEMA\.TABLES\b", Tables, Options);
            code = Regex.Replace(code, @"\bINFORMATION_SCHEMA\.COLUMNS\b", Columns, Options);
            return code;
        }

        private static string BaseTypeOf(string declaredType)
        {
            string type = declaredType ?? "";
            int paren = type.IndexOf('(');
            return (paren >= 0 ? type.Substring(0, paren) : type).Trim().ToUpperInvariant();
        }

        /// <summary>The CLR type SQL CE gives a column of this declared type; null for an expression.</summary>
        internal static Type ClrType(string declaredType)
        {
            switch (BaseTypeOf(declaredType))
            {
                case "INT": case "INTEGER": return typeof(int);
                case "BIGINT": return typeof(long);
                case "DECIMAL": case "NUMERIC": case "MONEY": return typeof(decimal);
                case "BIT": return typeof(bool);
                case "DATETIME": return typeof(DateTime);
                case "NVARCHAR": case "NCHAR": case "NTEXT": return typeof(string);
                case "": return null;
                default: return typeof(object);
            }
        }

        internal static object FromSqlite(object value, string declaredType)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            CultureInfo inv = CultureInfo.InvariantCulture;
            Type type = ClrType(declaredType);
            if (type == null)
            {
                // COUNT(*), SUM, MAX, @@IDENTITY...: whole numbers come back as int where they fit,
                // fractions as decimal (this schema's only non-whole numbers are DECIMAL).
                if (value is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
                if (value is double d) return Convert.ToDecimal(d, inv);
                return value;
            }
            if (type == typeof(decimal))
            {
                decimal amount = Convert.ToDecimal(value, inv);
                Match scale = Regex.Match(declaredType, @",\s*(\d+)\s*\)");
                if (!scale.Success) return amount;
                // SQL CE keeps the column's scale: DECIMAL(18,2) reads 100.50, not 100.5.
                byte s = byte.Parse(scale.Groups[1].Value, inv);
                return decimal.Round(amount, s) + new decimal(0, 0, 0, false, s);
            }
            return type == typeof(object) ? value : Convert.ChangeType(value, type, inv);
        }
    }
}
