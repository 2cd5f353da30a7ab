/*
 * Runs as a Windows service that sends reminders for approved WalletToPhone transfers until they
 * expire. A timer fires WalletToPhoneReminderProcess, which stops the timer during each pass and
 * checks the maintenance switch. If processing is on, it runs WalletToPhoneReminderFunction, then
 * takes the next interval from the reminder config table. That function texts unregistered
 * receivers and notifies senders on the set day after creation and on set days before expiry.
 * OnStart and OnStop share the isStopped flag with the pass, which re-arms the timer only while
 * the service is running.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceProcess;
using System.Timers;

namespace WalletToPhoneReminder
{
    public class WalletToPhoneReminder : ServiceBase
    {
        #region Private Members
        private Timer timer = null;
        private bool isStopped = false;
        /// <summary>
        /// Compared as "TRUE" without regard to case; it only adds extra log lines and never
        /// changes what is sent.
        /// </summary>
        private string isTrace = ConfigurationManager.AppSettings["isTrace"];
        /// <summary>
        /// These settings must fit a 16-bit integer, because a larger value throws while the
        /// service object is being built; a missing setting converts to 0.
        /// </summary>
        private int srv_TimerDelay = Convert.ToInt16(ConfigurationManager.AppSettings["srv_TimerDelay"]);
        /// <summary>
        /// Serves as the first timer interval in milliseconds and then as the pass counter, so
        /// logged tick numbers start from this value.
        /// </summary>
        private int timerTick = Convert.ToInt16(ConfigurationManager.AppSettings["timerTick"]);
        /// <summary>
        /// Decrypts stored receiver phone numbers for log lines and notification text; the SMS
        /// itself goes to the stored value.
        /// </summary>
        private clsEncryption EncDec = new clsEncryption();
        Functions function = new Functions();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Service Constructor
        /// <summary>
        /// Builds the timer but leaves it disabled, so no pass runs until OnStart enables it.
        /// </summary>
        public WalletToPhoneReminder()
        {
            InitializeComponent();
            try
            {
                // An interval of 0 makes the Timer constructor throw; the error is logged and the
                // timer stays null.
                timer = new Timer(timerTick);
                timer.Elapsed += WalletToPhoneReminderProcess;
            }
            catch (Exception ex)
            {
                function.InsertErrorLogs("Error  WalletToPhoneReminder Reminder Service", ex.InnerException ?? ex);
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Clearing isStopped matters because the pass's finally block re-enables the timer only
        /// when the flag is false. The first pass comes one interval after start.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                isStopped = false;
                timer.Enabled = true;
                function.InsertLogs("WalletToPhoneReminder", "WalletToPhoneReminder Service Started");
            }
            catch (Exception ex)
            {
                timer.Enabled = false;
                function.InsertErrorLogs("Error Log OnStart WalletToPhoneReminder Reminder Service", ex.InnerException ?? ex);
            }

        }

        /// <summary>
        /// A pass already running finishes; its finally block then sees isStopped and leaves the
        /// timer off.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                isStopped = true;
                timer.Enabled = false;
                function.InsertLogs("WalletToPhoneReminder", "WalletToPhoneReminder Service Stoped");
            }
            catch (Exception ex)
            {
                timer.Enabled = false;
                function.InsertErrorLogs("Error Log OnStop WalletToPhoneReminder Reminder Service", ex.InnerException ?? ex);
            }
        }
        #endregion

        #region Service Process
        /// <summary>
        /// The config lookup and the interval change happen even when the maintenance check turns
        /// processing off. A failed pass still re-arms the timer.
        /// </summary>
        public void WalletToPhoneReminderProcess(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped for the length of the pass, so a slow pass never overlaps
                // the next tick.
                timer.Enabled = false;
                var context = new DataContext();
                // This counter is separate from the timer's Interval, which after the first pass
                // comes from the config table.
                timerTick++;

                function.InsertLogs("PROCESS", "IN CURRENT TICK = " + timerTick);

                var isProcessON = function.checkSrvMaintenanceAndProcess();

                if (isProcessON)
                {
                    // Both branches run the same reminder pass; tracing only writes one extra log
                    // line before it.
                    if (isTrace.ToUpper() == "TRUE")
                    {
                        function.InsertLogs("WalletToPhoneReminder ", "WalletToPhoneReminder");
                        WalletToPhoneReminderFunction();
                    }
                    else
                    {
                        WalletToPhoneReminderFunction();
                    }
                }

                // An empty config table or a zero delay keeps the previous interval.
                var reminderConfig = context.MWalletToPhoneReminder_Config.FirstOrDefault();
                if (reminderConfig != null && reminderConfig.srv_MsTimeDelay != 0)
                {
                    timer.Interval = reminderConfig.srv_MsTimeDelay;
                }
                else
                {
                    if (isTrace.ToUpper() == "TRUE")
                    {
                        function.InsertLogs("PROCESS", "WARNING  Couldnt get Invitation configuration");
                    }
                }

                function.InsertLogs("PROCESS", "OUT isProcessON = " + isProcessON + " NEXT TICK = " + (timerTick + 1) + " IN " + timer.Interval + " ms");
            }
            catch (Exception ex)
            {
                function.InsertErrorLogs("Error Log PhoneToWallet Reminder Process", ex.InnerException ?? ex);
            }
            finally
            {
                timer.Enabled = !isStopped;
            }
        }

        /// <summary>
        /// Works from the first row of each config table. A transaction gets a reminder on exactly
        /// the day RemindAfterCreation days after creation, on the day RemindBeforeExpiry days
        /// before expiry, and on the last day before expiry. Each reminder stamps TimeStampSent, so
        /// none is repeated within a day.
        /// </summary>
        public void WalletToPhoneReminderFunction()
        {
            try
            {
                function.InsertLogs("WalletToPhoneReminder", "PhoneToWallet Reminder getting list of transactions");
                var context = new DataContext();

                // An empty reminder config gives 0 days and a null URL; the Replace calls then
                // just remove the {ApplicationURL} token.
                var setDays = context.MWalletToPhoneReminder_Config.Select(o => o.RemindAfterCreation).FirstOrDefault();
                var setDaysBefore = context.MWalletToPhoneReminder_Config.Select(o => o.RemindBeforeExpiry).FirstOrDefault();
                var appURL = context.MWalletToPhoneReminder_Config.Select(o => o.ApplicationURL).FirstOrDefault();
                // First throws on an empty MREC_Config, which ends the pass before any transaction
                // is read.
                var expiryDays = context.MREC_Config.Select(o => o.walletToExit_DaysToExpiry).First();

                DateTime CurrentDate = DateTime.Now;
                // && binds tighter than ||, so this picks reversed WalletToPhone rows or approved
                // GLToWallet rows; their TranSimIDs mark transfers that are already settled.
                var tranSimIDs = context.MTransactions.Where(o => o.Status.ToUpper() == "REVERSED" && o.Type.ToUpper() == "WALLETTOPHONE"
                                        || o.Status.ToUpper() == "APPROVED" && o.Type.ToUpper() == "GLTOWALLET").Select(o => o.TranSimID).ToList();
                var tranResult = context.MTransactions.Where(o => o.Type.Contains("WalletToPhone") && o.Status.ToUpper() == "APPROVED" && !tranSimIDs.Contains(o.TranSimID)).ToList();

                foreach (var tran in tranResult)
                {
                    // The format is a two-digit year, then month, day, hours, minutes, seconds and
                    // milliseconds; a stored value in any other form throws.
                    DateTime timeStampCreated = DateTime.ParseExact(tran.TimeStampCreated, "yyMMddHHmmssfff",
                                       System.Globalization.CultureInfo.InvariantCulture);

                    int dateGap = 1;

                    if (tran.TimeStampSent != null)
                    {
                        DateTime timeStampSent = DateTime.ParseExact(tran.TimeStampSent, "yyMMddHHmmssfff",
                                           System.Globalization.CultureInfo.InvariantCulture);
                        // Days counts only whole days, so a reminder sent 23 hours ago gives 0 and
                        // the transaction is skipped on this pass.
                        dateGap = (CurrentDate - timeStampSent).Days;
                    }

                    if (dateGap > 0)
                    {
                        //Checking for Transactions after creation
                        var diffDates = (CurrentDate - timeStampCreated).Days;
                        // With 30 days to expiry, a transaction created 25 days and 2 hours ago
                        // gives 4 days and 22 hours, which Days truncates to 4.
                        var diffExpiryDate = (timeStampCreated.AddDays(expiryDays) - CurrentDate).Days;
                        var dateOfExpiry = timeStampCreated.AddDays(expiryDays).ToString("dd-MM-yyyy");

                        // With expiryDays 30 and setDays 3, transactions from day 3 through day 29
                        // pass this check. The after-creation block needs exactly day 3, and later
                        // days can only match the expiry block.
                        if (diffDates < expiryDays && diffDates > 0 && diffDates >= setDays)
                        {
                            if (diffDates == setDays)
                            {
                                // A receiver whose phone already belongs to a registered user gets
                                // no SMS or notification. The timestamp below is still written.
                                if (context.MUser_Master.Where(o => o.MobileNo == tran.ReceiverPhone).FirstOrDefault() == null)
                                {
                                    var user = context.MUser_Master.Where(o => o.MobileNo == tran.SenderPhone).FirstOrDefault();
                                    function.InsertLogs("WalletToPhoneReminder", "PhoneToWallet Reminder Send SMS to the MobileNo " + EncDec.AesDecryptString(tran.ReceiverPhone, "AES_KEY_PLACEHOLDER"));
                                    // If this template row or the sender user is missing, the
                                    // Replace calls below throw, and the rest of the pass is
                                    // abandoned.
                                    string smsdesc = context.MDynamicText.Where(o => o.Functions == "RemindPhoneToWallet After" && o.Event == "send SMS to").Select(o => o.CurrentText).FirstOrDefault();
 
                                    smsdesc = smsdesc.Replace("{DateofExpiry}", dateOfExpiry);
                                    smsdesc = smsdesc.Replace("{ApplicationURL}", appURL);
                                    smsdesc = smsdesc.Replace("{Amount}", tran.Amount.ToString());
                                    smsdesc = smsdesc.Replace("{Currency}", tran.Currency.ToString());
                                    smsdesc = smsdesc.Replace("{User}", user.Fname + " " +user.Lname);
                                    smsdesc = smsdesc.Replace("{DaysToExpiry}", expiryDays.ToString());

                                    // The SMS goes to the receiver; the push notification below
                                    // goes to the sender, who is the user looked up by
                                    // SenderPhone.
                                    function.SendSMS(tran.ReceiverPhone, smsdesc, "Send Reminder", false);

                                    string notificationdesc = context.MDynamicText.Where(o => o.Functions == "RemindPhoneToWallet" && o.Event == "send Notification From").Select(o => o.CurrentText).FirstOrDefault();
                                    // Example: 30 expiry days minus 3 reminder days gives 27 in
                                    // the notification.
                                    var daysRemaining = expiryDays - setDays;
                                    notificationdesc = notificationdesc.Replace("{MobileNo}", EncDec.AesDecryptString(tran.ReceiverPhone, "AES_KEY_PLACEHOLDER"));
                                    notificationdesc = notificationdesc.Replace("{NoOfDays}", daysRemaining.ToString());
                                    function.PushNotification(notificationdesc, user);

                                }
                                // Updating timestamp of sent time
                                tran.TimeStampSent = CurrentDate.ToString("yyMMddHHmmssfff");
                                // Saved per transaction, so reminders already sent stay recorded
                                // if a later transaction fails.
                                context.SaveChanges();
                            }

                            //Checking the transactions Expires this Date
                            if (diffExpiryDate == setDaysBefore || diffExpiryDate == 1)
                            {
                                if (context.MUser_Master.Where(o => o.MobileNo == tran.ReceiverPhone).FirstOrDefault() == null)
                                {
                                    function.InsertLogs("WalletToPhoneReminder", "PhoneToWallet Reminder Send SMS to the MobileNo " + EncDec.AesDecryptString(tran.ReceiverPhone, "AES_KEY_PLACEHOLDER"));
                                    var user = context.MUser_Master.Where(o => o.MobileNo == tran.SenderPhone).FirstOrDefault();
                                    string smsdesc = context.MDynamicText.Where(o => o.Functions == "RemindPhoneToWallet Before" && o.Event == "send SMS to").Select(o => o.CurrentText).FirstOrDefault();
                                    // This template takes the expiry date under the {DaysofExpiry}
                                    // token and has no {DaysToExpiry} replacement.
                                    smsdesc = smsdesc.Replace("{DaysofExpiry}", dateOfExpiry);
                                    smsdesc = smsdesc.Replace("{ApplicationURL}", appURL);
                                    smsdesc = smsdesc.Replace("{Amount}", tran.Amount.ToString());
                                    smsdesc = smsdesc.Replace("{Currency}", tran.Currency.ToString());
                                    smsdesc = smsdesc.Replace("{User}", user.Fname + " " + user.Lname);
                                    function.SendSMS(tran.ReceiverPhone, smsdesc, "Send Reminder",false);

                                    string notificationdesc = context.MDynamicText.Where(o => o.Functions == "RemindPhoneToWallet" && o.Event == "send Notification From").Select(o => o.CurrentText).FirstOrDefault();
                                    notificationdesc = notificationdesc.Replace("{MobileNo}", EncDec.AesDecryptString(tran.ReceiverPhone, "AES_KEY_PLACEHOLDER"));
                                    // The notification states the remaining whole days, for
                                    // example 5 or 1.
                                    notificationdesc = notificationdesc.Replace("{NoOfDays}", diffExpiryDate.ToString());
                                    function.PushNotification(notificationdesc, user);
                                }
                                // Updating timestamp of sent time
                                tran.TimeStampSent = CurrentDate.ToString("yyMMddHHmmssfff");
                                context.SaveChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The inner exception is logged where there is one. Any failure abandons the rest
                // of the transactions in this pass.
                function.InsertErrorLogs("Error Log on WalletToPhoneReminder ", ex.InnerException ?? ex);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container made in InitializeComponent, then the service base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// ServiceName is the name the service control manager uses to identify this service.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Ixririo_WalletToPhoneReminder";
        }
        #endregion
    }
}
