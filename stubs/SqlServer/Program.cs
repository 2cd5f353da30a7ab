// SQL Server stand-in for this project's tests and local runs: not SQL Server. It speaks the part of
// TDS 7.4 that SqlClient and Entity Framework 6 use on 127.0.0.1, translates the project's T-SQL
// to SQLite and keeps the data in a SQLite file. A new file gets the project's schema and data
// scripts.
//   usage: SqlServer <database file> <schema.sql> <seed.sql> [port]
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: SqlServer <database file> <schema.sql> <seed.sql> [port]");
            return 2;
        }
        int port = args.Length > 3 ? int.Parse(args[3]) : 1433;
        var database = new Database(Path.GetFullPath(args[0]));
        if (database.IsNew)
        {
            database.RunScript(File.ReadAllText(args[1]));
            database.RunScript(File.ReadAllText(args[2]));
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, data in {args[0]}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client, database).Run()) { IsBackground = true }.Start();
        }
    }
}
