// Part of the SQL Server stand-in: the SQLite file, the T-SQL types declared for its columns and
// the scripts run on a new file.
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Database
{
    readonly string connectionString;
    // table -> column -> the T-SQL type its CREATE TABLE declared (SQLite keeps only an affinity)
    readonly ConcurrentDictionary<string, SqlType> columnTypes = new(StringComparer.OrdinalIgnoreCase);

    public bool IsNew { get; }

    public Database(string path)
    {
        IsNew = !File.Exists(path);
        connectionString = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        using var conn = Open();
        Exec(conn, "PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __columns (tbl TEXT, col TEXT, type TEXT)");
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "SELECT tbl, col, type FROM __columns";
        using var r = cmd.ExecuteReader();
        while (r.Read())
            columnTypes[r.GetString(0) + "." + r.GetString(1)] = SqlType.Parse(r.GetString(2));
    }

    public SqliteConnection Open()
    {
        var conn = new SqliteConnection(connectionString);
        conn.Open();
        Exec(conn, "PRAGMA busy_timeout=10000");
        return conn;
    }

    public SqlType ColumnType(string table, string column) =>
        table != null && column != null && columnTypes.TryGetValue(table + "." + column, out var t) ? t : null;

    /// <summary>Runs a T-SQL script whose batches are separated by GO lines.</summary>
    public void RunScript(string script)
    {
        using var conn = Open();
        foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            foreach (var statement in TSql.Translate(batch, this))
                Exec(conn, statement.Sql);
    }

    /// <summary>Translates CREATE TABLE to SQLite and records the declared T-SQL type of each column.</summary>
    public string CreateTable(string table, List<(string Name, string Type, string Options)> columns)
    {
        var defs = new List<string>();
        using var conn = Open();
        foreach (var (name, type, options) in columns)
        {
            var t = SqlType.Parse(type);
            // Any IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT, which also makes it
            // the primary key and ignores seed and increment, unlike SQL Server, which honours
            // IDENTITY(seed, increment).
            if (Regex.IsMatch(options, @"\bIDENTITY\b", RegexOptions.IgnoreCase))
                defs.Add($"[{name}] INTEGER PRIMARY KEY AUTOINCREMENT");
            else
                defs.Add($"[{name}] {Regex.Replace(type, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase)} {options}" + (t.Kind == SqlKind.NVarChar ? " COLLATE NOCASE" : ""));
            using var cmd = conn.CreateCommand();
            cmd.CommandText = "INSERT INTO __columns (tbl, col, type) VALUES (@tbl, @col, @type)";
            cmd.Parameters.AddWithValue("@tbl", table);
            cmd.Parameters.AddWithValue("@col", name);
            cmd.Parameters.AddWithValue("@type", type);
            cmd.ExecuteNonQuery();
            columnTypes[table + "." + name] = t;
        }
        return $"CREATE TABLE [{table}] ({string.Join(", ", defs)})";
    }

    public static void Exec(SqliteConnection conn, string sql)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }
}

enum SqlKind { Int, Bit, Decimal, Float, DateTime, NVarChar, Binary }

/// <summary>A T-SQL column type, as far as the TDS results need it.</summary>
sealed class SqlType
{
    public SqlKind Kind;
    public byte Size, Precision, Scale;

    public static SqlType Parse(string declared)
    {
        var m = Regex.Match(declared.Replace("[", "").Replace("]", ""), @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+))?\s*\))?");
        string name = m.Groups[1].Value.ToLowerInvariant();
        byte.TryParse(m.Groups[2].Value, out byte p);
        byte.TryParse(m.Groups[3].Value, out byte s);
        // Unlike SQL Server, real is reported as an 8-byte float, and date, datetime2 and
        // smalldatetime are reported as datetime. An unrecognised type name is treated as nvarchar
        // rather than rejected.
        return name switch
        {
            "int" => new SqlType { Kind = SqlKind.Int, Size = 4 },
            "bigint" => new SqlType { Kind = SqlKind.Int, Size = 8 },
            "smallint" => new SqlType { Kind = SqlKind.Int, Size = 2 },
            "tinyint" => new SqlType { Kind = SqlKind.Int, Size = 1 },
            "bit" => new SqlType { Kind = SqlKind.Bit },
            "decimal" or "numeric" => new SqlType { Kind = SqlKind.Decimal, Precision = p == 0 ? (byte)18 : p, Scale = s },
            "money" => new SqlType { Kind = SqlKind.Decimal, Precision = 19, Scale = 4 },
            "float" or "real" => new SqlType { Kind = SqlKind.Float },
            "datetime" or "datetime2" or "smalldatetime" or "date" => new SqlType { Kind = SqlKind.DateTime },
            "varbinary" or "binary" or "image" => new SqlType { Kind = SqlKind.Binary },
            _ => new SqlType { Kind = SqlKind.NVarChar },
        };
    }

    /// <summary>The type of a computed column, from the values SQLite returned for it.</summary>
    public static SqlType Infer(IEnumerable<object> values)
    {
        var present = values.Where(v => v is not DBNull).ToList();
        if (present.Count > 0 && present.All(v => v is long))
            return new SqlType { Kind = SqlKind.Int, Size = present.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? (byte)4 : (byte)8 };
        if (present.Count > 0 && present.All(v => v is long or double))
            return new SqlType { Kind = SqlKind.Float };
        if (present.Count > 0 && present.All(v => v is byte[]))
            return new SqlType { Kind = SqlKind.Binary };
        return new SqlType { Kind = SqlKind.NVarChar };
    }
}
