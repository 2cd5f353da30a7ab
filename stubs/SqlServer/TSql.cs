// Part of the SQL Server stand-in: translates the T-SQL that this project sends (its own statements,
// the SQL that Entity Framework 6 generates and the schema scripts) to SQLite, and no further.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

/// <summary>One SQLite statement and the TDS command code its DONE token reports.</summary>
record Statement(string Sql, ushort CurCmd);

static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    public static List<Statement> Translate(string batch, Database db)
    {
        var result = new List<Statement>();
        foreach (var text in Split(batch))
        {
            var sql = text.Trim();
            if (sql.Length == 0) continue;
            sql = Regex.Replace(sql, @"(?<![\w\]\.'])N'", "'");
            sql = Regex.Replace(sql, @"(?<![\w\]])\[?dbo\]?\.", "", I);

            var create = Regex.Match(sql, @"^CREATE\s+TABLE\s+\[?(\w+)\]?\s*\((.*)\)$", I);
            if (create.Success)
            {
                var columns = Split(create.Groups[2].Value, ',').Select(def =>
                {
                    var m = Regex.Match(def, @"^\s*\[?(\w+)\]?\s+(\[?\w+\]?\s*(?:\([^)]*\))?)(.*)$", I);
                    return (m.Groups[1].Value, m.Groups[2].Value.Replace("[", "").Replace("]", ""), m.Groups[3].Value.Trim());
                }).ToList();
                result.Add(new Statement(db.CreateTable(create.Groups[1].Value, columns), 0));
                continue;
            }

            sql = TopToLimit(sql);
            var output = Regex.Match(sql, @"\s+OUTPUT\s+inserted\.\[?(\w+)\]?", I);
            if (output.Success)
            {
                string table = Regex.Match(sql, @"^INSERT\s+(?:INTO\s+)?\[?(\w+)\]?", I).Groups[1].Value;
                result.Add(new Statement(sql.Remove(output.Index, output.Length), 0xC3));
                result.Add(new Statement($"SELECT [{output.Groups[1].Value}] FROM [{table}] WHERE rowid = last_insert_rowid()", 0xC1));
                continue;
            }
            string verb = Regex.Match(sql, @"^\w+").Value.ToUpperInvariant();
            ushort curCmd = verb switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
            result.Add(new Statement(sql, curCmd));
        }
        return result;
    }

    /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT n, at the end of the same query level.</summary>
    static string TopToLimit(string sql)
    {
        Match m;
        while ((m = Regex.Match(sql, @"\bTOP\s*\(\s*(\d+|@\w+)\s*\)\s*", I)).Success)
        {
            int start = m.Index + m.Length, end = start, depth = 0;
            for (; end < sql.Length; end = Skip(sql, end) + 1)
            {
                if (sql[end] == '(') depth++;
                else if (sql[end] == ')' && depth-- == 0) break;
            }
            end = Math.Min(end, sql.Length);
            sql = sql[..m.Index] + sql[start..end].TrimEnd() + " LIMIT " + m.Groups[1].Value + " " + sql[end..];
        }
        return sql;
    }

    /// <summary>
    /// Splits at the top level: at the separator, and for statements (separator ';') also before
    /// each INSERT, UPDATE, DELETE or CREATE, since T-SQL needs no semicolons between statements.
    /// </summary>
    static List<string> Split(string text, char separator = ';')
    {
        var parts = new List<string>();
        var current = new StringBuilder();
        int depth = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '(') depth++;
            else if (c == ')') depth--;
            else if (depth == 0 && c == separator)
            {
                parts.Add(current.ToString());
                current.Clear();
                continue;
            }
            else if (depth == 0 && separator == ';' && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_')
                     && current.ToString().Trim().Length > 0
                     && Regex.IsMatch(text.Substring(i, Math.Min(7, text.Length - i)), @"^(INSERT|UPDATE|DELETE|CREATE)\b", RegexOptions.IgnoreCase))
            {
                parts.Add(current.ToString());
                current.Clear();
            }
            int next = Skip(text, i);
            current.Append(text, i, next - i + 1);
            i = next;
        }
        parts.Add(current.ToString());
        return parts;
    }

    /// <summary>The index of the last character of a string literal, bracketed name or comment that starts at i, else i.</summary>
    static int Skip(string text, int i)
    {
        char c = text[i];
        if (c == '\'' || c == '[' || c == '"')
        {
            char close = c == '[' ? ']' : c;
            for (int j = i + 1; j < text.Length; j++)
            {
                if (text[j] != close) continue;
                if (j + 1 < text.Length && text[j + 1] == close) { j++; continue; }
                return j;
            }
            return text.Length - 1;
        }
        if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
        {
            int j = text.IndexOf('\n', i);
            return j < 0 ? text.Length - 1 : j;
        }
        return i;
    }
}
