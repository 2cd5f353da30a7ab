/*
 * Gives the service tests direct SQL access to the database named by the DataContext connection
 * string, plus the notifications file they compare against. Reset empties the tables the service
 * writes, then seeds one config row and this instance. The Add helpers insert rows in the stored
 * forms the service reads back: encrypted phone numbers, yyMMddHHmmssfff transaction stamps and
 * yyyyMMddHHmmssfff service stamps. Every query opens and disposes its own connection, so each
 * write is committed before the service reads it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace WalletToPhoneReminder.Tests
{
    /// <summary>
    /// The tests' rows, set up and read back through SqlClient on the service's own connection
    /// string, and the push stand-in's file.
    /// </summary>
    static class TestDatabase
    {
        /// <summary>
        /// The failover tests expect the service to switch on the instance row with this name, so
        /// it stands for the service under test.
        /// </summary>
        public const string ServiceName = "WalletToPhoneReminder_1";
        /// <summary>
        /// Read once when the class is first used; a missing DataContext entry makes that first use
        /// throw.
        /// </summary>
        static readonly string connection = ConfigurationManager.ConnectionStrings["DataContext"].ConnectionString;

        /// <summary>Empties what the tests write and puts back this instance and the reminder config.</summary>
        public static void Reset()
        {
            // The notifications file is not cleared here, which is why tests count notifications
            // before a pass.
            Exec("DELETE FROM Transactions; DELETE FROM User_Master; DELETE FROM Modules_Logs; DELETE FROM Modules_Notifications;" +
                 "DELETE FROM WalletToPhoneReminder_SrvDetails; DELETE FROM WalletToPhoneReminder_Config");
            // RemindAfterCreation and RemindBeforeExpiry are both 2, and 30000 is the delay the
            // start test expects to see logged.
            Exec("INSERT INTO WalletToPhoneReminder_Config (RemindAfterCreation, RemindBeforeExpiry, ApplicationURL, srv_MsTimeDelay) VALUES (2, 2, @url, 30000)",
                 ("@url", "https://wallet.example.com/app"));
            // ON, priority 1 and processed just now, so this instance is not stale for failover.
            AddService(ServiceName, "ON", 1, DateTime.Now);
        }

        public static void AddService(string name, string status, int priority, DateTime processed)
        {
            // The processed time uses a four-digit year (17 digits), unlike the 15-digit
            // transaction stamps.
            Exec("INSERT INTO WalletToPhoneReminder_SrvDetails (srv_name, srv_status, srv_dateCreated, srv_dateProcessed, priority) VALUES (@name, @status, @created, @processed, @priority)",
                 ("@name", name), ("@status", status), ("@created", "20260101000000000"),
                 ("@processed", processed.ToString("yyyyMMddHHmmssfff")), ("@priority", priority));
        }

        public static long AddUser(string mobile, string fname, string lname)
        {
            Exec("INSERT INTO User_Master (MobileNo, Fname, Lname) VALUES (@mobile, @fname, @lname)",
                 ("@mobile", Encrypt(mobile)), ("@fname", fname), ("@lname", lname));
            // The lookup works because Encrypt returns the same ciphertext for the same number;
            // with duplicate mobiles ExecuteScalar returns the first row's ID.
            return Convert.ToInt64(Scalar("SELECT UserID FROM User_Master WHERE MobileNo = @mobile", ("@mobile", Encrypt(mobile))));
        }

        public static void AddTransfer(string tranSimID, string type, string status, string created, string sender, string receiver, string sent = null)
        {
            // A null sent value becomes DBNull so the column is stored as NULL; the fixed amount
            // and currency are what the SMS text assertions quote.
            Exec("INSERT INTO Transactions (Type, Status, TranSimID, TimeStampCreated, TimeStampSent, SenderPhone, ReceiverPhone, Amount, Currency) " +
                 "VALUES (@type, @status, @sim, @created, @sent, @sender, @receiver, @amount, @currency)",
                 ("@type", type), ("@status", status), ("@sim", tranSimID), ("@created", created), ("@sent", (object)sent ?? DBNull.Value),
                 ("@sender", Encrypt(sender)), ("@receiver", Encrypt(receiver)), ("@amount", 150.50m), ("@currency", "MAD"));
        }

        /// <summary>A timestamp in the yyMMddHHmmssfff form of the Transactions table.</summary>
        public static string Stamp(DateTime time) => time.ToString("yyMMddHHmmssfff");

        public static object Scalar(string sql, params (string Name, object Value)[] parameters)
        {
            using (var conn = new SqlConnection(connection))
            {
                conn.Open();
                // ExecuteScalar returns the first column of the first row, or null when no rows
                // match.
                return Command(conn, sql, parameters).ExecuteScalar();
            }
        }

        public static void Exec(string sql, params (string Name, object Value)[] parameters)
        {
            using (var conn = new SqlConnection(connection))
            {
                conn.Open();
                Command(conn, sql, parameters).ExecuteNonQuery();
            }
        }

        public static List<string> Column(string sql)
        {
            var values = new List<string>();
            using (var conn = new SqlConnection(connection))
            {
                conn.Open();
                // Only column 0 is read; NULLs come back as null so that Assert.Null can check
                // them, and any other value becomes a string.
                using (var reader = Command(conn, sql).ExecuteReader())
                    while (reader.Read())
                        values.Add(reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)));
            }
            return values;
        }

        public static List<string> Logs() => Column("SELECT Description FROM Modules_Logs ORDER BY ID");

        public static string Status(string service) =>
            (string)Scalar("SELECT srv_status FROM WalletToPhoneReminder_SrvDetails WHERE srv_name = @name", ("@name", service));

        /// <summary>Waits up to ten seconds for a condition that a timer tick makes true.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // At most 100 checks 100 ms apart; the final call reports whether the condition held
            // at the end.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        /// <summary>The notifications that the push stand-in has kept, one JSON text each.</summary>
        public static List<string> Notifications()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test binaries' folder to the first folder that holds run.sh, where
            // the .data folder lives.
            while (!File.Exists(Path.Combine(dir.FullName, "run.sh")))
                dir = dir.Parent;
            string file = Path.Combine(dir.FullName, ".data", "notifications.jsonl");
            // A missing file counts as no notifications, so counts start at zero.
            return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        }

        /// <summary>A phone number encrypted the way the service stores and decrypts it.</summary>
        public static string Encrypt(string number)
        {
            byte[] key = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER");
            using (var aes = Aes.Create())
            {
                // Key and IV both come from hashing the same bytes and never change, so a given
                // number always encrypts to the same Base64 text.
                aes.Key = SHA256.Create().ComputeHash(key);
                aes.IV = MD5.Create().ComputeHash(key);
                byte[] plain = Encoding.UTF8.GetBytes(number);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        static SqlCommand Command(SqlConnection conn, string sql, params (string Name, object Value)[] parameters)
        {
            var cmd = new SqlCommand(sql, conn);
            // AddWithValue picks each SQL type from the value's CLR type; Column passes no
            // parameters.
            foreach (var (name, value) in parameters)
                cmd.Parameters.AddWithValue(name, value);
            return cmd;
        }
    }
}
