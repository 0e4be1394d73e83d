// Stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact 4.0), which has no build for Mono on
// Linux and is not served by NuGet. It is written for this program from its callers
// (NSDataBaseAccess/MyDataBaseAccess*.cs) and has only the members they use. The session
// database is an SQLite file reached through Mono.Data.Sqlite (Mono's GAC); each statement is
// translated from the SQL CE dialect the program sends into SQLite's before it runs.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to one session file. The connection string is the SQL CE one, e.g.
    /// "Data Source=C:\dir\sensors_v3.sdf;Max Database Size=4000;Persist Security Info=False;";
    /// only Data Source is used, the other keys are accepted and ignored.
    /// </summary>
    public class SqlCeConnection
    {
        /// <summary>How long a statement waits for another connection's write lock, in ms.</summary>
        private const int BusyTimeoutMs = 5000;

        private readonly string dataSource;
        private SqliteConnection sqlite;

        public SqlCeConnection(string connectionString)
        {
            dataSource = ReadDataSource(connectionString);
        }

        public ConnectionState State
        {
            get { return sqlite == null ? ConnectionState.Closed : sqlite.State; }
        }

        /// <summary>
        /// Opens the file named by Data Source. As with SQL CE, a missing file is an error, not a
        /// new empty database.
        /// </summary>
        public void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }

            if (!File.Exists(dataSource))
            {
                throw new SqlCeException(new SqlCeError(
                    "The database file cannot be found. Check the path to the database. [ Data Source = " + dataSource + " ]",
                    (int)SQLiteErrorCode.CantOpen, new string[] { dataSource, "", "" }), null);
            }

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.FailIfMissing = true;
            // Mono's Open sets the journal mode given here on every connection (Delete by
            // default), so WAL has to be named in the connection string, not only by a PRAGMA.
            SqliteConnection connection = new SqliteConnection(builder.ToString() + ";Journal Mode=WAL");

            try
            {
                connection.Open();
                // The batch writer inserts while the window reads, and the program leaves many
                // connections open: WAL lets readers and the writer run side by side, and the busy
                // timeout makes a writer wait for another one instead of failing at once.
                using (SqliteCommand pragma = connection.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA busy_timeout = " + BusyTimeoutMs.ToString(CultureInfo.InvariantCulture) + ";";
                    pragma.ExecuteNonQuery();
                }
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw SqlCeException.FromSqlite(e);
            }

            sqlite = connection;
        }

        public void Close()
        {
            if (sqlite != null)
            {
                sqlite.Dispose();
                sqlite = null;
            }
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand("", this);
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (State != ConnectionState.Open)
                {
                    throw new InvalidOperationException("The command requires an open connection.");
                }
                return sqlite;
            }
        }

        /// <summary>
        /// Takes the Data Source value out of a connection string of "key=value;" pairs. The
        /// program builds its paths with Windows "\" separators; on Linux they become "/".
        /// </summary>
        private static string ReadDataSource(string connectionString)
        {
            foreach (string pair in (connectionString ?? "").Split(';'))
            {
                int equals = pair.IndexOf('=');
                if (equals < 0)
                {
                    continue;
                }

                string key = pair.Substring(0, equals).Trim();
                if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) || key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                {
                    string path = pair.Substring(equals + 1).Trim();
                    if (Path.DirectorySeparatorChar == '/')
                    {
                        path = path.Replace('\\', '/');
                    }
                    return path;
                }
            }
            throw new ArgumentException("The connection string has no Data Source.", "connectionString");
        }
    }

    public class SqlCeCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();
        private readonly SqlCeConnection connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            this.connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            return Run(command => command.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return Run(command => command.ExecuteScalar());
        }

        /// <summary>
        /// The program sends INSERT, UPDATE and DDL through ExecuteReader and never reads or closes
        /// the reader, so the statement is run to completion here and nothing is left holding the
        /// file.
        /// </summary>
        public SqlCeDataReader ExecuteReader()
        {
            Run(command => command.ExecuteNonQuery());
            return new SqlCeDataReader();
        }

        /// <summary>
        /// Fills the table with the rows of this (select) command. As with a data adapter, a closed
        /// connection is opened for the fill and closed again afterwards.
        /// </summary>
        internal int Fill(DataTable dataTable)
        {
            bool openedHere = connection.State != ConnectionState.Open;
            if (openedHere)
            {
                connection.Open();
            }

            try
            {
                return Run(command =>
                {
                    using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                    {
                        return adapter.Fill(dataTable);
                    }
                });
            }
            finally
            {
                if (openedHere)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Translates the statement, binds the parameters and runs the action, turning SQLite's
        /// errors into SqlCeExceptions as the callers expect.
        /// </summary>
        private T Run<T>(Func<SqliteCommand, T> action)
        {
            if (connection == null)
            {
                throw new InvalidOperationException("The command has no connection.");
            }

            string sql = SqlCeDialect.Translate(CommandText ?? "");

            using (SqliteCommand command = connection.Sqlite.CreateCommand())
            {
                command.CommandText = sql;
                foreach (SqlCeParameter parameter in parameters.Items)
                {
                    // SQL CE refuses a parameter the statement does not use (MyDataBaseAccess.StateLogAndInfoXml.cs
                    // relies on this when an imported file has extra columns); SQLite would ignore it.
                    if (!Regex.IsMatch(sql, "@" + Regex.Escape(parameter.ParameterName.TrimStart('@')) + "\\b", RegexOptions.IgnoreCase))
                    {
                        throw new SqlCeException(new SqlCeError(
                            "The parameter is not used by the command. [ Parameter name = " + parameter.ParameterName + " ]",
                            (int)SQLiteErrorCode.Range, new string[] { parameter.ParameterName, "", "" }), null);
                    }
                    command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
                }

                try
                {
                    return action(command);
                }
                catch (SqliteException e)
                {
                    throw SqlCeException.FromSqlite(e);
                }
            }
        }
    }

    /// <summary>
    /// What ExecuteReader returns. The statement has already run to completion; the program only
    /// keeps this as the declared type of the result and never reads it.
    /// </summary>
    public class SqlCeDataReader
    {
        internal SqlCeDataReader()
        {
        }
    }

    public class SqlCeDataAdapter
    {
        private readonly SqlCeCommand selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>
        /// Adds the rows of the select command to the table and returns their number. Columns take
        /// the declared types of the session file's columns (datetime columns come back as
        /// DateTime, as they did from SQL CE).
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            return selectCommand.Fill(dataTable);
        }
    }

    public class SqlCeParameter
    {
        internal SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        internal string ParameterName { get; private set; }

        internal object Value { get; private set; }
    }

    public class SqlCeParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            SqlCeParameter parameter = new SqlCeParameter(parameterName, value);
            items.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            items.Clear();
        }

        internal IEnumerable<SqlCeParameter> Items
        {
            get { return items; }
        }
    }

    public class SqlCeError
    {
        /// <summary>E_FAIL, the HRESULT SQL CE gives its errors.</summary>
        private const int EFail = unchecked((int)0x80004005);

        internal SqlCeError(string message, int nativeError, string[] errorParameters)
        {
            Message = message;
            NativeError = nativeError;
            ErrorParameters = errorParameters;
            HResult = EFail;
            Source = "SQL Server Compact stand-in (SQLite)";
        }

        public string[] ErrorParameters { get; private set; }

        public int HResult { get; private set; }

        public string Message { get; private set; }

        /// <summary>The SQLite result code behind the error.</summary>
        public int NativeError { get; private set; }

        public string Source { get; private set; }
    }

    public class SqlCeErrorCollection : IEnumerable
    {
        private readonly List<SqlCeError> errors = new List<SqlCeError>();

        internal SqlCeErrorCollection(SqlCeError error)
        {
            errors.Add(error);
        }

        public IEnumerator GetEnumerator()
        {
            return errors.GetEnumerator();
        }
    }

    public class SqlCeException : DbException
    {
        private static readonly Regex NoSuchTable = new Regex(@"no such table:\s*(\S+)", RegexOptions.IgnoreCase);

        private readonly SqlCeErrorCollection errors;

        internal SqlCeException(SqlCeError error, Exception innerException)
            : base(error.Message, innerException)
        {
            errors = new SqlCeErrorCollection(error);
            HResult = error.HResult;
        }

        public SqlCeErrorCollection Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Builds the SQL CE error for an SQLite one. A missing table keeps SQL CE's wording,
        /// "The specified table does not exist. [ name ]", which the program tests for to create
        /// its per-device tables.
        /// </summary>
        internal static SqlCeException FromSqlite(SqliteException e)
        {
            // Mono's message is "SQLite error" followed by SQLite's own text on the next line.
            string[] lines = e.Message.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string detail = lines.Length > 0 ? lines[lines.Length - 1].Trim() : e.Message;
            int nativeError = (int)e.ErrorCode;

            Match missing = NoSuchTable.Match(detail);
            if (missing.Success)
            {
                string table = missing.Groups[1].Value;
                return new SqlCeException(new SqlCeError("The specified table does not exist. [ " + table + " ]",
                    nativeError, new string[] { table, "", "" }), e);
            }

            return new SqlCeException(new SqlCeError(detail, nativeError, new string[] { "", "", "" }), e);
        }
    }

    /// <summary>
    /// Rewrites the SQL CE (T-SQL) constructs the program sends that SQLite does not accept:
    /// [name] quoting, SELECT TOP(n), CREATE NONCLUSTERED INDEX, INFORMATION_SCHEMA.TABLES,
    /// CONVERT(type, x), DATEDIFF(SECOND, a, b) and sp_rename. Everything else is sent unchanged.
    /// </summary>
    internal static class SqlCeDialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        private static readonly Regex Rename = new Regex(@"^\s*(?:exec(?:ute)?\s+)?sp_rename\s+'((?:[^']|'')*)'\s*,\s*'((?:[^']|'')*)'\s*;?\s*$", Options);
        private static readonly Regex CreateIndex = new Regex(@"^(\s*create\s+)(unique\s+)?(?:nonclustered\s+|clustered\s+)?index\s+(""(?:[^""]|"""")+""|\w+)\s+on\s+(""(?:[^""]|"""")+""|\w+)", Options);
        private static readonly Regex InformationSchemaTables = new Regex(@"\binformation_schema\s*\.\s*tables\b", Options);
        private static readonly Regex Top = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", Options);
        private static readonly Regex TrailingSemicolon = new Regex(@"\s*;\s*$");

        /// <summary>SQLite's view of the user tables, with the column name and case rule of SQL CE's.</summary>
        private const string TablesView = "(SELECT name COLLATE NOCASE AS TABLE_NAME FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!')";

        internal static string Translate(string sql)
        {
            Match rename = Rename.Match(sql);
            if (rename.Success)
            {
                return "ALTER TABLE " + QuoteName(rename.Groups[1].Value.Replace("''", "'")) + " RENAME TO " + QuoteName(rename.Groups[2].Value.Replace("''", "'")) + ";";
            }

            string s = QuoteBrackets(sql);

            // SQLite's index names are global to the file, so each table's index gets the table
            // name added; the program gives every data table an index called time_index.
            s = CreateIndex.Replace(s, m => m.Groups[1].Value + m.Groups[2].Value + "INDEX IF NOT EXISTS "
                + QuoteName(Unquote(m.Groups[3].Value) + "_" + Unquote(m.Groups[4].Value)) + " ON " + m.Groups[4].Value);

            s = InformationSchemaTables.Replace(s, TablesView);
            s = ReplaceCalls(s, "CONVERT", ConvertCall);
            s = ReplaceCalls(s, "DATEDIFF", DateDiffCall);

            Match top = Top.Match(s);
            if (top.Success)
            {
                string count = top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value;
                s = top.Groups[1].Value + s.Substring(top.Length);
                s = TrailingSemicolon.Replace(s, "") + " LIMIT " + count + ";";
            }

            return s;
        }

        /// <summary>CONVERT(type, expression) becomes CAST(expression AS type).</summary>
        private static string ConvertCall(List<string> args)
        {
            if (args.Count != 2)
            {
                return null;
            }
            return "CAST(" + args[1] + " AS " + args[0] + ")";
        }

        /// <summary>
        /// DATEDIFF(SECOND, a, b) becomes the difference of the two times in whole seconds. Other
        /// units are left for SQLite to reject; the program only uses SECOND.
        /// </summary>
        private static string DateDiffCall(List<string> args)
        {
            if (args.Count != 3 || !args[0].Equals("SECOND", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return "(CAST(strftime('%s', " + DateArgument(args[2]) + ") AS INTEGER) - CAST(strftime('%s', " + DateArgument(args[1]) + ") AS INTEGER))";
        }

        /// <summary>A date literal in T-SQL's compact form '19700101' becomes '1970-01-01', which SQLite reads.</summary>
        private static string DateArgument(string argument)
        {
            DateTime date;
            if (argument.Length == 10 && argument[0] == '\'' && argument[9] == '\''
                && DateTime.TryParseExact(argument.Substring(1, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return "'" + date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
            }
            return argument;
        }

        /// <summary>
        /// Finds each call of the named function outside string literals and replaces the whole
        /// call with what rewrite returns for its arguments (null keeps the call).
        /// </summary>
        private static string ReplaceCalls(string sql, string name, Func<List<string>, string> rewrite)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = EndOfQuoted(sql, i);
                    result.Append(sql, i, end - i);
                    i = end;
                    continue;
                }

                if (IsCallAt(sql, i, name))
                {
                    int open = sql.IndexOf('(', i + name.Length);
                    int close;
                    List<string> args = SplitArguments(sql, open, out close);
                    string replacement = close > 0 ? rewrite(args) : null;
                    if (replacement != null)
                    {
                        result.Append(replacement);
                        i = close + 1;
                        continue;
                    }
                }

                result.Append(c);
                i++;
            }
            return result.ToString();
        }

        private static bool IsCallAt(string sql, int i, string name)
        {
            if (string.Compare(sql, i, name, 0, name.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            if (i > 0 && (char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_'))
            {
                return false;
            }
            int j = i + name.Length;
            while (j < sql.Length && char.IsWhiteSpace(sql[j]))
            {
                j++;
            }
            return j < sql.Length && sql[j] == '(';
        }

        /// <summary>
        /// Splits the arguments of the call whose "(" is at open, at top-level commas; close is
        /// set to the matching ")" (or -1 when there is none).
        /// </summary>
        private static List<string> SplitArguments(string sql, int open, out int close)
        {
            List<string> args = new List<string>();
            int depth = 0;
            int start = open + 1;
            int i = open + 1;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    i = EndOfQuoted(sql, i);
                    continue;
                }
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    if (depth == 0)
                    {
                        args.Add(sql.Substring(start, i - start).Trim());
                        close = i;
                        return args;
                    }
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    args.Add(sql.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                i++;
            }
            close = -1;
            return args;
        }

        /// <summary>Index just past the quoted literal or name starting at i (a doubled quote stays inside).</summary>
        private static int EndOfQuoted(string sql, int i)
        {
            char quote = sql[i];
            int j = i + 1;
            while (j < sql.Length)
            {
                if (sql[j] == quote)
                {
                    if (j + 1 < sql.Length && sql[j + 1] == quote)
                    {
                        j += 2;
                        continue;
                    }
                    return j + 1;
                }
                j++;
            }
            return sql.Length;
        }

        /// <summary>[name] (with "]]" standing for "]") becomes "name"; string literals are left alone.</summary>
        private static string QuoteBrackets(string sql)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = EndOfQuoted(sql, i);
                    result.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '[')
                {
                    StringBuilder name = new StringBuilder();
                    int j = i + 1;
                    while (j < sql.Length)
                    {
                        if (sql[j] == ']')
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == ']')
                            {
                                name.Append(']');
                                j += 2;
                                continue;
                            }
                            break;
                        }
                        name.Append(sql[j]);
                        j++;
                    }
                    result.Append(QuoteName(name.ToString()));
                    i = j + 1;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            return result.ToString();
        }

        private static string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string Unquote(string name)
        {
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"')
            {
                return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            }
            return name;
        }
    }
}
