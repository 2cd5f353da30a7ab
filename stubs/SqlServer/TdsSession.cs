// Part of the SQL Server stand-in: one client connection. PRELOGIN without encryption, LOGIN7
// with any login, SQL batches, RPC calls of sp_executesql and transaction-manager requests,
// answered with the TDS 7.4 tokens that SqlClient reads. It reports SQL Server 2008 R2 (10.50).
using System.Data;
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class TdsSession
{
    const int PacketSize = 4096;
    static long transactionCounter;

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Database db;
    SqliteConnection conn;
    long transaction;

    public TdsSession(TcpClient client, Database db)
    {
        this.client = client;
        net = client.GetStream();
        this.db = db;
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte[] data))
            {
                var w = new TokenWriter();
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10: Login(w); break;
                    case 0x01: Batch(w, Encoding.Unicode.GetString(data, AllHeadersLength(data), data.Length - AllHeadersLength(data))); break;
                    case 0x03: Rpc(w, data); break;
                    case 0x0E: TransactionRequest(w, data); break;
                    // An attention is acknowledged without cancelling anything, because each
                    // request has already been answered in full before the next message is read.
                    case 0x06: w.Done(0xFD, 0x0020, 0, 0); break;
                    default: Error(w, $"TDS message type {type} is not supported by the stand-in"); w.Done(0xFD, 0x0002, 0, 0); break;
                }
                Send(0x04, w.ToArray());
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally
        {
            conn?.Dispose();
            client.Dispose();
        }
    }

    bool ReadMessage(out byte type, out byte[] data)
    {
        var message = new MemoryStream();
        type = 0;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) { data = null; return false; }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) { data = null; return false; }
            message.Write(body);
            if ((header[1] & 0x01) != 0) break;
        }
        data = message.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int read = 0; read < buffer.Length;)
        {
            int n = net.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void Send(byte type, byte[] data)
    {
        byte packetId = 1;
        int offset = 0;
        do
        {
            int length = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + length == data.Length;
            var packet = new byte[length + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            // Every packet of every session carries SPID 51, unlike SQL Server, which gives each
            // connection its own.
            packet[5] = 0x33; // SPID 51
            packet[6] = packetId++;
            Buffer.BlockCopy(data, offset, packet, 8, length);
            net.Write(packet);
            offset += length;
        } while (offset < data.Length);
    }

    static int AllHeadersLength(byte[] data) => data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;

    void PreLogin(TokenWriter w)
    {
        // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then their data.
        (byte Token, byte[] Data)[] options =
        {
            (0x00, new byte[] { 10, 50, 0x06, 0x40, 0, 0 }),
            (0x01, new byte[] { 0x02 }),
            (0x02, new byte[] { 0x00 }),
            (0x03, Array.Empty<byte>()),
            (0x04, new byte[] { 0x00 }),
        };
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            w.Byte(token);
            w.BigEndian16(offset);
            w.BigEndian16(data.Length);
            offset += data.Length;
        }
        w.Byte(0xFF);
        foreach (var (_, data) in options) w.Bytes(data);
    }

    void Login(TokenWriter w)
    {
        conn = db.Open();
        // The database is always reported as Wallet, whatever the login asked for, because the
        // login record is never read.
        w.EnvChange(1, "Wallet", "master");
        w.EnvChange(2, "us_english", "");
        w.Byte(0xE3); w.UShort(3 + TokenWriter.Collation.Length); w.Byte(7); w.Byte((byte)TokenWriter.Collation.Length); w.Bytes(TokenWriter.Collation); w.Byte(0);
        w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        var ack = new TokenWriter();
        ack.Byte(1); // SQL_TSQL
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        ack.BVarChar("Microsoft SQL Server");
        ack.Bytes(new byte[] { 10, 50, 0x06, 0x40 }); // 10.50.1600
        w.Byte(0xAD); w.UShort(ack.Length); w.Bytes(ack.ToArray());
        w.Done(0xFD, 0, 0, 0);
    }

    void Batch(TokenWriter w, string sql)
    {
        if (!Execute(w, sql, new Dictionary<string, object>(), 0xFD))
            return;
        w.Done(0xFD, 0, 0, 0);
    }

    void Rpc(TokenWriter w, byte[] data)
    {
        var r = new Reader(data, AllHeadersLength(data));
        int nameLength = r.UShort();
        string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
        r.UShort(); // option flags
        var values = new List<(string Name, object Value)>();
        while (r.Position < data.Length && data[r.Position] != 0xFF && data[r.Position] != 0x80)
        {
            string name = r.Unicode(r.Byte());
            r.Byte(); // status
            values.Add((name, r.TypedValue()));
        }
        // Only sp_executesql is run here. Any other procedure name is answered as if no such
        // procedure existed.
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
        {
            Error(w, $"Could not find stored procedure '{proc}'.");
            w.Done(0xFE, 0x0002, 0, 0);
            return;
        }
        // The second argument, which holds the parameter declarations, is skipped, so declared
        // types are never checked against the values as SQL Server does.
        var parameters = values.Skip(2).ToDictionary(v => v.Name, v => v.Value);
        if (!Execute(w, (string)values[0].Value, parameters, 0xFF))
            return;
        w.Byte(0x79); w.Int(0); // RETURNSTATUS
        w.Done(0xFE, 0, 0, 0);
    }

    void TransactionRequest(TokenWriter w, byte[] data)
    {
        var r = new Reader(data, AllHeadersLength(data));
        int request = r.UShort();
        try
        {
            // Only begin, commit and rollback take effect. The isolation level and name in the
            // request are not read. Any other request, such as a save point, just gets a DONE,
            // unlike SQL Server.
            if (request == 5) // TM_BEGIN_XACT
            {
                Database.Exec(conn, "BEGIN");
                transaction = Interlocked.Increment(ref transactionCounter);
                w.Byte(0xE3); w.UShort(1 + 1 + 8 + 1); w.Byte(8); w.Byte(8); w.Long(transaction); w.Byte(0);
            }
            else if (request == 7 || request == 8) // TM_COMMIT_XACT, TM_ROLLBACK_XACT
            {
                Database.Exec(conn, request == 7 ? "COMMIT" : "ROLLBACK");
                w.Byte(0xE3); w.UShort(1 + 1 + 1 + 8); w.Byte((byte)(request == 7 ? 9 : 10)); w.Byte(0); w.Byte(8); w.Long(transaction);
                transaction = 0;
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (SqliteException ex)
        {
            Error(w, ex.Message);
            w.Done(0xFD, 0x0002, 0, 0);
        }
    }

    /// <summary>
    /// Runs each statement of the batch, writing its results and a DONE (or DONEINPROC) token.
    /// On an error it writes ERROR and a final DONE token and returns false.
    /// </summary>
    bool Execute(TokenWriter w, string tsql, Dictionary<string, object> parameters, byte doneToken)
    {
        try
        {
            var statements = TSql.Translate(tsql, db);
            foreach (var statement in statements)
            {
                using var cmd = conn.CreateCommand();
                cmd.CommandText = statement.Sql;
                foreach (var (name, value) in parameters)
                    cmd.Parameters.AddWithValue(name, ToSqlite(value));
                long count;
                using (var reader = cmd.ExecuteReader())
                {
                    // A value that can't be sent fails the statement before any of its result is written.
                    var result = new TokenWriter();
                    count = reader.FieldCount > 0 ? WriteResult(result, reader) : reader.RecordsAffected;
                    w.Bytes(result.ToArray());
                }
                ushort status = (ushort)(0x0001 | (statement.CurCmd != 0 ? 0x0010 : 0));
                w.Done(doneToken, status, statement.CurCmd, Math.Max(count, 0));
            }
            return true;
        }
        catch (Exception ex)
        {
            Error(w, ex.Message);
            w.Done(doneToken == 0xFF ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
            return false;
        }
    }

    static object ToSqlite(object value) => value switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        decimal d when d == decimal.Truncate(d) && Math.Abs(d) < long.MaxValue => (long)d,
        decimal d => (double)d,
        DateTime t => t.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        _ => value,
    };

    int WriteResult(TokenWriter w, SqliteDataReader reader)
    {
        var schema = reader.GetSchemaTable();
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        var types = new SqlType[reader.FieldCount];
        w.Byte(0x81); w.UShort(types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            types[i] = db.ColumnType(schema.Rows[i]["BaseTableName"] as string, schema.Rows[i]["BaseColumnName"] as string)
                       ?? SqlType.Infer(rows.Select(row => row[i]));
            w.Int(0); // user type
            // Every column is declared nullable, unlike SQL Server, which reports each column's
            // real nullability.
            w.UShort(0x0001); // nullable
            w.TypeInfo(types[i]);
            w.BVarChar(reader.GetName(i));
        }
        foreach (var row in rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < types.Length; i++) w.Value(types[i], row[i]);
        }
        return rows.Count;
    }

    static void Error(TokenWriter w, string message)
    {
        var e = new TokenWriter();
        e.Int(50000); e.Byte(1); e.Byte(16);
        e.UShort(message.Length); e.Bytes(Encoding.Unicode.GetBytes(message));
        e.BVarChar("127.0.0.1"); e.BVarChar(""); e.Int(1);
        w.Byte(0xAA); w.UShort(e.Length); w.Bytes(e.ToArray());
    }

    /// <summary>Reads the typed parameter values of an RPC request.</summary>
    sealed class Reader(byte[] data, int position)
    {
        public int Position = position;

        public byte Byte() => data[Position++];
        public int UShort() { Position += 2; return BitConverter.ToUInt16(data, Position - 2); }
        public byte[] Bytes(int n) { Position += n; return data[(Position - n)..Position]; }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: return (long)Byte();
                case 0x34: return (long)BitConverter.ToInt16(Bytes(2));
                case 0x38: return (long)BitConverter.ToInt32(Bytes(4));
                case 0x7F: return BitConverter.ToInt64(Bytes(8));
                case 0x32: return Byte() != 0;
                case 0x3E: return BitConverter.ToDouble(Bytes(8));
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                {
                    Byte();
                    var v = Bytes(Byte());
                    if (v.Length == 0) return null;
                    if (type == 0x68) return v[0] != 0;
                    if (type == 0x6D) return v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
                    if (type == 0x6F) return TokenWriter.FromDateTime(v);
                    return v.Length switch { 1 => (long)v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) };
                }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                {
                    Byte();
                    Byte();
                    byte scale = Byte();
                    var v = Bytes(Byte());
                    if (v.Length == 0) return null;
                    var magnitude = new BigInteger(v[1..], isUnsigned: true);
                    return (v[0] == 1 ? 1 : -1) * (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                {
                    int maxLength = UShort();
                    bool text = type != 0xA5 && type != 0xAD;
                    if (text) Bytes(5);
                    byte[] v;
                    if (maxLength == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(Bytes(8));
                        if (total == ulong.MaxValue) return null;
                        var plp = new MemoryStream();
                        for (int chunk; (chunk = BitConverter.ToInt32(Bytes(4))) != 0;) plp.Write(Bytes(chunk));
                        v = plp.ToArray();
                    }
                    else
                    {
                        int length = UShort();
                        if (length == 0xFFFF) return null;
                        v = Bytes(length);
                    }
                    if (!text) return v;
                    return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(v) : Encoding.Latin1.GetString(v);
                }
                default:
                    // Parameter types without a case here, such as money or uniqueidentifier, are
                    // rejected, although SQL Server accepts them.
                    throw new InvalidOperationException($"Parameter type 0x{type:X2} is not supported by the stand-in");
            }
        }
    }
}

/// <summary>Builds the tokens of one TDS response.</summary>
sealed class TokenWriter
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
    static readonly DateTime Epoch = new(1900, 1, 1);
    readonly MemoryStream buffer = new();

    public int Length => (int)buffer.Length;
    public byte[] ToArray() => buffer.ToArray();
    public void Byte(byte b) => buffer.WriteByte(b);
    public void Bytes(byte[] b) => buffer.Write(b);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void BigEndian16(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        Byte(0xE3);
        UShort(3 + 2 * (newValue.Length + oldValue.Length));
        Byte(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        Byte(token);
        UShort(status);
        UShort(curCmd);
        Long(count);
    }

    public void TypeInfo(SqlType t)
    {
        switch (t.Kind)
        {
            case SqlKind.Int: Byte(0x26); Byte(t.Size); break;
            case SqlKind.Bit: Byte(0x68); Byte(1); break;
            // Decimals always use the 17-byte form, whereas SQL Server sizes them by precision.
            case SqlKind.Decimal: Byte(0x6A); Byte(17); Byte(t.Precision); Byte(t.Scale); break;
            case SqlKind.Float: Byte(0x6D); Byte(8); break;
            case SqlKind.DateTime: Byte(0x6F); Byte(8); break;
            case SqlKind.Binary: Byte(0xA5); UShort(0xFFFF); break;
            // Text is always described as nvarchar(max) and binary as varbinary(max), whatever
            // length the column declared.
            default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
        }
    }

    public void Value(SqlType t, object value)
    {
        var inv = CultureInfo.InvariantCulture;
        if (value is DBNull)
        {
            if (t.Kind is SqlKind.NVarChar or SqlKind.Binary) Long(-1);
            else Byte(0);
            return;
        }
        switch (t.Kind)
        {
            case SqlKind.Int:
                long l = Convert.ToInt64(value, inv);
                Byte(t.Size);
                Bytes(BitConverter.GetBytes(l)[..t.Size]);
                break;
            case SqlKind.Bit:
                Byte(1); Byte((byte)(Convert.ToInt64(value, inv) != 0 ? 1 : 0));
                break;
            case SqlKind.Decimal:
                decimal d = Math.Round(Convert.ToDecimal(value, inv), t.Scale);
                var magnitude = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, t.Scale));
                var bytes = new byte[16];
                magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                Byte(17); Byte((byte)(d < 0 ? 0 : 1)); Bytes(bytes);
                break;
            case SqlKind.Float:
                Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value, inv)));
                break;
            case SqlKind.DateTime:
                var time = value is string s ? DateTime.Parse(s, inv) : Convert.ToDateTime(value, inv);
                Byte(8);
                Int((time.Date - Epoch).Days);
                Int((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            default:
                var data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, inv));
                Long(data.Length);
                if (data.Length > 0) { Int(data.Length); Bytes(data); }
                Int(0);
                break;
        }
    }

    public static DateTime FromDateTime(byte[] v) => v.Length == 4
        ? Epoch.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
        : Epoch.AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
}
