/*
 * Drives the reminder service end to end against one shared database. Each test resets the tables,
 * seeds config rows, service instances, users and transfers, and then either starts the service
 * and lets its timer tick, or runs a single pass directly. Afterwards it reads back log rows,
 * service statuses, the TimeStampSent column and the file of pushed notifications. Every test
 * shares those tables and that file, so the assembly attribute below runs tests one at a time.
 * Notifications are counted before a pass and compared after it, because nothing empties that
 * file.
 */
using System;
using System.Linq;
using Xunit;
using static WalletToPhoneReminder.Tests.TestDatabase;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WalletToPhoneReminder.Tests
{
    /// <summary>The service as the Service Control Manager drives it: OnStart, timer ticks, OnStop.</summary>
    class Service : WalletToPhoneReminder
    {
        /// <summary>
        /// The subclass exists only to reach the protected start and stop hooks, which the service
        /// host would otherwise call.
        /// </summary>
        public void RunOnStart() => OnStart(new string[0]);
        public void RunOnStop() => OnStop();

        /// <summary>OnStop once a tick has ended and enabled the timer again, so that no pass runs on.</summary>
        public void RunOnStopAfterTick()
        {
            // Waits for the end-of-tick line and gives the tick 300 ms more to re-enable its
            // timer, so that OnStop then stops a timer no tick will switch back on.
            Assert.True(WaitFor(() => Logs().Any(l => l.StartsWith("OUT isProcessON = "))));
            System.Threading.Thread.Sleep(300);
            RunOnStop();
        }

        /// <summary>One tick, then OnStop, so that the timer the tick enables runs no other pass.</summary>
        public static void RunPass()
        {
            var service = new Service();
            // Calls the tick handler directly with no timer started, so exactly one pass runs
            // before OnStop.
            service.WalletToPhoneReminderProcess(null, EventArgs.Empty);
            service.RunOnStop();
        }
    }

    public class ServiceTests
    {
        const string Sender = "212600000001", Receiver = "212600000002";
        /// <summary>
        /// Read once for the whole class, so every stamp in a test is relative to the same moment.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;

        public ServiceTests()
        {
            // xUnit builds a new instance for each test, so every test starts from the rows Reset
            // puts back.
            Reset();
        }

        /// <summary>
        /// SingleOrDefault returns null when no SMS went out and throws if two did, so a test using
        /// it also checks that at most one SMS was sent.
        /// </summary>
        static string SmsLog() => Logs().SingleOrDefault(l => l.StartsWith("Sent SMS for MobileNo: "));

        [Fact]
        public void StartRunsATickOnTheTimerAndStopLogs()
        {
            var service = new Service();
            service.RunOnStart();
            service.RunOnStopAfterTick();

            var logs = Logs();
            // 30000 ms is the srv_MsTimeDelay that Reset writes, which shows that the tick read
            // the config row.
            Assert.Contains(logs, l => l.StartsWith("OUT isProcessON = True NEXT TICK = ") && l.EndsWith(" IN 30000 ms"));
            Assert.Equal("WalletToPhoneReminder Service Started", logs.First());
            Assert.Contains(logs, l => l.StartsWith("IN CURRENT TICK = "));
            // Logs are ordered by ID, so First and Last are the start and stop lines.
            Assert.Equal("WalletToPhoneReminder Service Stoped", logs.Last());
        }

        [Fact]
        public void AFailingPassLeavesTheTimerRunning()
        {
            // A delay the entity can't hold makes reading the config, and so the tick, throw.
            Exec("UPDATE WalletToPhoneReminder_Config SET srv_MsTimeDelay = 'soon'");
            var service = new Service();
            service.RunOnStart();
            // A second tick line proves the timer fired again after the first tick threw.
            bool tickedAgain = WaitFor(() => Logs().Count(l => l.StartsWith("IN CURRENT TICK = ")) >= 2);
            // Puts back a valid delay so that a later tick can read the config again before the
            // stop helper waits for its end line.
            Exec("UPDATE WalletToPhoneReminder_Config SET srv_MsTimeDelay = 30000");
            service.RunOnStopAfterTick();

            Assert.True(tickedAgain);
            Assert.Contains(Logs(), l => l.Contains("'soon'"));
        }

        [Fact]
        public void TickTakesTheNextIntervalFromTheConfig()
        {
            Exec("UPDATE WalletToPhoneReminder_Config SET srv_MsTimeDelay = 45000");
            Service.RunPass();

            var logs = Logs();
            Assert.Contains("PhoneToWallet Reminder getting list of transactions", logs);
            Assert.Contains(logs, l => l.StartsWith("OUT isProcessON = True NEXT TICK = ") && l.EndsWith(" IN 45000 ms"));
        }

        [Fact]
        public void TickWithAnEmptyConfigKeepsTheInterval()
        {
            Exec("DELETE FROM WalletToPhoneReminder_Config");
            Service.RunPass();

            var logs = Logs();
            Assert.Contains("WARNING  Couldnt get Invitation configuration", logs);
            // With no config row the warning is logged and the next tick is set 200 ms ahead
            // rather than from any config value.
            Assert.Contains(logs, l => l.StartsWith("OUT isProcessON = True NEXT TICK = ") && l.EndsWith(" IN 200 ms"));
        }

        [Fact]
        public void TickOfAnInstanceThatIsOffSendsNothing()
        {
            Exec("UPDATE WalletToPhoneReminder_SrvDetails SET srv_status = 'OFF'");
            AddUser(Sender, "Amina", "Benali");
            AddTransfer("SIM-1", "WalletToPhone", "Approved", Stamp(Now.AddDays(-2).AddHours(-1)), Sender, Receiver);
            Service.RunPass();

            Assert.DoesNotContain("PhoneToWallet Reminder getting list of transactions", Logs());
            Assert.Contains(Logs(), l => l.StartsWith("OUT isProcessON = False"));
            // A due transfer exists, but an OFF instance neither lists transactions nor stamps
            // TimeStampSent.
            Assert.Null(Column("SELECT TimeStampSent FROM Transactions").Single());
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void FailoverSwitchesAStaleInstanceOffAndThisOneOn(int priority)
        {
            // Priority 1 and priority 2 are both run, with the other instance given the other
            // value, so the takeover does not depend on which instance ranks higher.
            Exec("UPDATE WalletToPhoneReminder_SrvDetails SET srv_status = 'OFF', priority = @priority", ("@priority", priority));
            // Last processed an hour ago, which the notification body reports as 60 minutes.
            AddService("WalletToPhoneReminder_2", "ON", priority == 1 ? 2 : 1, DateTime.Now.AddHours(-1));
            Service.RunPass();

            Assert.Equal("ON", Status(ServiceName));
            Assert.Equal("OFF", Status("WalletToPhoneReminder_2"));
            Assert.Contains(Column("SELECT body FROM Modules_Notifications"), b => b.Contains("Service WalletToPhoneReminder_2 not running since 60 minutes"));
            Assert.Contains("PhoneToWallet Reminder getting list of transactions", Logs());
        }

        [Fact]
        public void FailoverRefusesPriorityZero()
        {
            Exec("UPDATE WalletToPhoneReminder_SrvDetails SET srv_status = 'OFF', priority = 0");
            AddService("WalletToPhoneReminder_2", "ON", 1, Now.AddHours(-1));
            Service.RunPass();

            Assert.Equal("OFF", Status(ServiceName));
            Assert.Equal("ON", Status("WalletToPhoneReminder_2"));
            Assert.Contains("ERROR Invalid Priority 0 for current service srvname = " + ServiceName, Logs());
            // Both statuses are unchanged and no notification row is written, so a zero priority
            // stops the failover before anything else happens.
            Assert.Empty(Column("SELECT id FROM Modules_Notifications"));
        }

        [Fact]
        public void ReminderAfterCreationSendsTheSmsAndTheNotification()
        {
            long senderID = AddUser(Sender, "Amina", "Benali");
            // Two days and an hour old, just past the two-day RemindAfterCreation that Reset
            // writes.
            DateTime created = Now.AddDays(-2).AddHours(-1);
            AddTransfer("SIM-1", "WalletToPhone", "Approved", Stamp(created), Sender, Receiver);
            int notifications = Notifications().Count;
            Service.RunPass();

            Assert.Equal("Sent SMS for MobileNo: " + Encrypt(Receiver) + " SMSText : Amina Benali sent you 150.50 MAD. Get the app at " +
                         "https://wallet.example.com/app to claim it within 7 days, before " + created.AddDays(7).ToString("dd-MM-yyyy") + ".", SmsLog());
            string notification = Notifications().Skip(notifications).Single();
            Assert.Contains("\"UserID\":" + senderID + ",", notification);
            // The sender gets the notification with the receiver's plain number, and 5 days left
            // for this two-day-old transfer.
            Assert.Contains("\"Body\":\"" + Receiver + " has not claimed your transfer yet: 5 days left before it expires.\"", notification);
            // Comparing the first six characters (yyMMdd) only checks that the row was stamped
            // today.
            Assert.StartsWith(Stamp(Now).Substring(0, 6), Column("SELECT TimeStampSent FROM Transactions").Single());
        }

        [Fact]
        public void AFailedPushIsReportedAndLogged()
        {
            // Nothing listens on port 1 of the loopback address, so the push call fails to
            // connect.
            var function = new Functions { RestAPI = "http://127.0.0.1:1/" };

            Assert.False(function.PushNotification("text", new DBModel.User_Master { UserID = 1 }));
            Assert.Contains(Logs(), l => l.StartsWith("Error :"));
        }

        [Fact]
        public void ALongSmsIsSplitIntoNumberedPartsOf153Characters()
        {
            string Hex(char c, int count) => string.Concat(Enumerable.Repeat(((int)c).ToString("X2"), count));
            // 500 characters: three parts of 153 and a last part of 41.
            string message = new string('a', 153) + new string('b', 153) + new string('c', 153) + new string('d', 41);

            // Each part's characters appear as two hex digits of their code, and every part starts
            // with the same prefix followed by its one-based number, here 01 to 04.
            Assert.Equal("000040050003C8" + "0401" + Hex('a', 153) + "050003C80402" + Hex('b', 153) +
                         "050003C80403" + Hex('c', 153) + "050003C80404" + Hex('d', 41), new Functions().GetLongMessage(message));
        }

        [Theory]
        [InlineData(4, 2)]
        [InlineData(5, 1)]
        public void ReminderBeforeExpiryTellsTheDaysLeft(int daysOld, int daysLeft)
        {
            AddUser(Sender, "Amina", "Benali");
            DateTime created = Now.AddDays(-daysOld).AddHours(-1);
            AddTransfer("SIM-1", "WalletToPhone", "Approved", Stamp(created), Sender, Receiver);
            int notifications = Notifications().Count;
            Service.RunPass();

            Assert.Equal("Sent SMS for MobileNo: " + Encrypt(Receiver) + " SMSText : Amina Benali sent you 150.50 MAD. Get the app at " +
                         "https://wallet.example.com/app to claim it before " + created.AddDays(7).ToString("dd-MM-yyyy") + ".", SmsLog());
            Assert.Contains(": " + daysLeft + " days left before it expires.", Notifications().Skip(notifications).Single());
            Assert.NotNull(Column("SELECT TimeStampSent FROM Transactions").Single());
        }

        [Fact]
        public void TransfersThatNeedNoReminderAreLeftAlone()
        {
            AddUser(Sender, "Amina", "Benali");
            AddUser("212600000009", "Karim", "Alaoui");
            string due = Stamp(Now.AddDays(-2).AddHours(-1));
            // The receiver of SIM-ACCOUNT is a registered user, so it gets no SMS, but the pass
            // still stamps it.
            AddTransfer("SIM-ACCOUNT", "WalletToPhone", "Approved", due, Sender, "212600000009");
            AddTransfer("SIM-REVERSED", "WalletToPhone", "Approved", due, Sender, Receiver);
            // A Reversed row for the same TranSimID excludes SIM-REVERSED; a GLToWallet row does
            // the same for SIM-CLAIMED.
            AddTransfer("SIM-REVERSED", "WalletToPhone", "Reversed", due, Sender, Receiver);
            AddTransfer("SIM-CLAIMED", "WalletToPhone", "Approved", due, Sender, Receiver);
            AddTransfer("SIM-CLAIMED", "GLToWallet", "Approved", due, Sender, Receiver);
            // Already stamped two hours ago, so it is not reminded again.
            AddTransfer("SIM-RECENT", "WalletToPhone", "Approved", due, Sender, Receiver, Stamp(Now.AddHours(-2)));
            AddTransfer("SIM-NEW", "WalletToPhone", "Approved", Stamp(Now.AddDays(-1).AddHours(-1)), Sender, Receiver);
            // SIM-NEW is only a day old and SIM-EXPIRED is past the seven-day window, so neither
            // is due.
            AddTransfer("SIM-EXPIRED", "WalletToPhone", "Approved", Stamp(Now.AddDays(-8)), Sender, Receiver);
            int notifications = Notifications().Count;
            Service.RunPass();

            Assert.Null(SmsLog());
            Assert.Equal(notifications, Notifications().Count);
            var stamped = Column("SELECT TranSimID FROM Transactions WHERE TimeStampSent IS NOT NULL ORDER BY TranSimID");
            // Only the registered-receiver row was newly stamped; the others keep a null
            // TimeStampSent.
            Assert.Equal(new[] { "SIM-ACCOUNT", "SIM-RECENT" }, stamped);
        }

        [Fact]
        public void AMalformedTimestampEndsThePassWithAnErrorLine()
        {
            AddUser(Sender, "Amina", "Benali");
            // This creation value is not in the yyMMddHHmmssfff form, so parsing it throws.
            AddTransfer("SIM-BAD", "WalletToPhone", "Approved", "2024-01-05", Sender, Receiver);
            AddTransfer("SIM-1", "WalletToPhone", "Approved", Stamp(Now.AddDays(-2).AddHours(-1)), Sender, Receiver);
            Service.RunPass();

            Assert.Contains("String was not recognized as a valid DateTime.", Logs());
            Assert.Null(SmsLog());
            // Even the well-formed SIM-1 row goes unsent and unstamped, so the exception ends the
            // whole pass rather than skipping one row.
            Assert.All(Column("SELECT TimeStampSent FROM Transactions"), Assert.Null);
        }
    }
}
