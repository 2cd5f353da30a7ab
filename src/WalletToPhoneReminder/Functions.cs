/*
 * Shared helpers for a process that keeps several instances of itself coordinated through a
 * service-details table. They also write trace and error rows to a logs database, normalise phone
 * numbers against a mobile-configuration table, build hex-encoded multipart SMS payloads, post
 * push notifications to a REST API and insert inbox rows. The central routine,
 * checkSrvMaintenanceAndProcess, stamps this instance's heartbeat, reads every instance row back
 * and returns whether this instance should work, optionally taking over from a stale instance and
 * raising back-office notifications. Settings and connection strings are read from app
 * configuration when the class is instantiated. Most methods log through InsertLogs and turn
 * exceptions into a false, null, empty or "error" return, but PostAPI lets web errors reach its
 * caller.
 */
using System;
using System.Configuration;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Net.Mail;
using System.Net;
using Newtonsoft.Json;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Linq;
using DBModel;
using System.Collections.Generic;

namespace WalletToPhoneReminder
{
    /// <summary>
    /// Holds no state beyond the configuration values read in its field initializers, so a missing
    /// connection string entry makes construction itself throw a NullReferenceException, because
    /// the indexer yields null before .ConnectionString is read.
    /// </summary>
    class Functions
    {
        #region Properties

        /// <summary>
        /// Compared case-insensitively with "TRUE" in SendSMS, so a missing key there throws on
        /// ToUpper, which the method's own catch cannot absorb.
        /// </summary>
        String LogTrace = ConfigurationManager.AppSettings["LogTrace"];
        String LogError = ConfigurationManager.AppSettings["LogError"];
        String SendSMSs = ConfigurationManager.AppSettings["SendSMS"];
        /// <summary>
        /// Base address that PostAPI prefixes to the API function name by plain concatenation, so
        /// it must end with whatever separator the function names need.
        /// </summary>
        public string RestAPI = ConfigurationManager.AppSettings["RestAPI"];
        /// <summary>
        /// Identifies this instance: it is written as ApplicationName in every log row and matched
        /// against srv_name rows in the service-details table.
        /// </summary>
        string srvName = ConfigurationManager.AppSettings["srvName"];


        /// <summary>
        /// Main database; conString below reads the same connection string and is the one used by
        /// the service-details and notification methods.
        /// </summary>
        string connection = ConfigurationManager.ConnectionStrings["DataContext"].ConnectionString;
        /// <summary>
        /// Convert.ToBoolean turns a missing key (null) into false, so tracing of connection open
        /// and close is off unless the key is set.
        /// </summary>
        bool isTrace = Convert.ToBoolean(ConfigurationManager.AppSettings["isTrace"]);
        string conString = ConfigurationManager.ConnectionStrings["DataContext"].ConnectionString;
        /// <summary>
        /// Number of minutes without a heartbeat after which an instance row is treated as stale; a
        /// missing key converts to 0, which makes every row whose timestamp is not in the future
        /// stale.
        /// </summary>
        double srv_minutesToNotifyMaintenance = Convert.ToDouble(ConfigurationManager.AppSettings["srv_minutesToNotifyMaintenance"]);
        /// <summary>
        /// Chooses between taking over from stale instances (true) and only notifying about them
        /// (false) in checkSrvMaintenanceAndProcess.
        /// </summary>
        bool srv_autoSwitch = Convert.ToBoolean(ConfigurationManager.AppSettings["srv_autoSwitch"]);

        /// <summary>
        /// Separate logs database used only by InsertLogs and InsertErrorLogs.
        /// </summary>
        private string Logsconnection = ConfigurationManager.ConnectionStrings["LogsConnection"].ConnectionString;
        #endregion

        #region Service Functions

        /// <summary>
        /// Writes one row to Modules_Logs and returns true on success; on any failure it hands the
        /// exception to InsertErrorLogs, which targets the same table and connection and so usually
        /// fails too, and then returns false without throwing.
        /// </summary>
        public Boolean InsertLogs(string Function, string Text)
        {
            string DateLog;
            string Log;
            SqlConnection SqlConnection1 = null;
            string strCommand;
            SqlCommand cmdCommand;

            try
            {

                // Timestamp is stored as a two-digit-year string, e.g. 2:05:09 pm on 3 July of a
                // year ending in 24 becomes "240703140509".
                DateLog = DateTime.Now.ToString("yyMMddHHmmss");


                Log = srvName;


                SqlConnection1 = new SqlConnection(this.Logsconnection);
                strCommand = @"Insert into Modules_Logs(ApplicationName,FunctionName,Description,Date) Values(@ApplicationName,@FunctionName,@Description,@DateLog)";
                cmdCommand = new SqlCommand(strCommand, SqlConnection1);

                // A freshly constructed connection is always closed, so this check never fires
                // here; Open below is what actually connects.
                if (SqlConnection1.State == ConnectionState.Open)
                {
                    SqlConnection1.Close();
                }

                SqlConnection1.Open();

                cmdCommand.CommandText = strCommand;
                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.AddWithValue("@ApplicationName", Log);
                cmdCommand.Parameters.AddWithValue("@FunctionName", Function);
                cmdCommand.Parameters.AddWithValue("@Description", Text);
                cmdCommand.Parameters.AddWithValue("@DateLog", DateLog);
                cmdCommand.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is forwarded; the Function and Text that failed to
                // log are lost.
                InsertErrorLogs("Error Log", ex);
                return false;
            }
            finally
            {
                if (SqlConnection1 != null)
                {
                    SqlConnection1.Close();
                }
            }

        }

        /// <summary>
        /// Last-resort logger that records only exception.Message; its catch returns false without
        /// logging further, which prevents any recursion back into InsertLogs.
        /// </summary>
        public Boolean InsertErrorLogs(string FunctionName, Exception exception)
        {
            SqlConnection SqlConnection1 = null;
            try
            {

                string DateLog;

                string Log;
                DateLog = DateTime.Now.ToString("yyMMddHHmmss");
                Log = srvName;

                SqlConnection1 = new SqlConnection(this.Logsconnection);
                string strCommand = @"Insert into Modules_Logs(ApplicationName,FunctionName,Description,Date) Values(@ApplicationName,@FunctionName,@Description,@DateLog)";

                SqlCommand cmdCommand = new SqlCommand(strCommand, SqlConnection1);

                if (SqlConnection1.State == ConnectionState.Open)
                {
                    SqlConnection1.Close();
                }

                SqlConnection1.Open();
                cmdCommand.CommandText = strCommand;
                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.AddWithValue("@ApplicationName", Log);
                cmdCommand.Parameters.AddWithValue("@FunctionName", FunctionName);
                // A null exception throws here, which the catch below turns into false.
                cmdCommand.Parameters.AddWithValue("@Description", exception.Message);
                cmdCommand.Parameters.AddWithValue("@DateLog", DateLog);
                cmdCommand.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                // Swallows every failure, so callers of InsertLogs never see a logging error.
                return false;
            }
            finally
            {
                if (SqlConnection1 != null)
                {
                    SqlConnection1.Close();
                }
            }
        }

        #endregion

        #region formatMobile          

        /// <summary>
        /// Reduces the input to digits, then checks them against each MMobilesConfig row in table
        /// order and returns the first match in full international form; it returns null when no
        /// digits remain, nothing matches or anything throws, including a null input.
        /// </summary>
        public string FormatMobile(string strMobile)
        {
            DataContext context = new DataContext();
            try
            {
                string digit = null;
                // Keeps only ASCII digits and drops leading zeros, since a '0' is appended only
                // once digit already holds something; for example "+0 07-123 456" becomes
                // "7123456".
                foreach (char t in strMobile)
                {
                    if (t >= '0' && t <= '9')
                        if (digit != null || t != '0')
                            digit += t;
                }

                // Input with no significant digits, such as "000" or "abc", yields null here.
                if (digit == null) return null;

                // Loads the whole configuration table on each call; the DataContext is disposed in
                // finally.
                var configList = context.MMobilesConfig.ToList();

                if (configList != null && configList.Count > 0)
                {
                    for (int i = 0; i <= configList.Count - 1; i++)
                    {
                        // Local form: area code followed by exactly MobileLength digits gets the
                        // international code prepended, e.g. with InternationalCode 12, AreaCode 7
                        // and MobileLength 6, "7123456" (length 1+6) returns "127123456".
                        if (digit.StartsWith(configList[i].AreaCode.ToString()) &&
                            digit.Length == configList[i].AreaCode.ToString().Length + configList[i].MobileLength)
                            return configList[i].InternationalCode + digit;
                        // Full form: international code, then area code, then exactly MobileLength
                        // digits is returned unchanged, e.g. "127123456" with the same row; the
                        // StartsWith checks guarantee each Substring start lies within the string,
                        // so these calls do not throw.
                        if ((digit.StartsWith(configList[i].InternationalCode.ToString()) &&
                             (digit.Substring(configList[i].InternationalCode.ToString().Length, digit.Length - configList[i].InternationalCode.ToString().Length).StartsWith(configList[i].AreaCode.ToString()) &&
                              (digit.Substring(configList[i].InternationalCode.ToString().Length + configList[i].AreaCode.ToString().Length, digit.Length - (configList[i].InternationalCode.ToString().Length + configList[i].AreaCode.ToString().Length)).Length == configList[i].MobileLength))))
                        {
                            return digit;
                        }
                    }
                }

                if (digit.Length < 10) return null;

                return null;

            }
            catch (Exception ex)
            {
                // Any failure, for instance a configuration row with a null code, is reported as
                // null rather than thrown.
                return null;
            }
            finally
            {
                context.Dispose();
            }
        }
        #endregion

        #region GenRandomSerialAlphanum
        /// <summary>
        /// Produces an intDigits-long key from KeyGenerator using the letter and digit alphabets
        /// set here, which leave out 0, 1 and several easily confused letters.
        /// </summary>
        public string GenRandomSerialAlphanum(int intDigits)
        {

            KeyGenerator keyGenerator = new KeyGenerator
            {
                KeyLetters = "aAbBcCdDeEfFgGhHjkKmMnNpPqQrRsStTuUvVwWxXyYzZ",
                KeyNumbers = "23456789",
                KeyChars = intDigits
            };

            String key = keyGenerator.Generate();

            // A key starting with "0" is discarded and generation repeats recursively until one
            // does not.
            if (key.StartsWith("0"))
            {
                return GenRandomSerialAlphanum(intDigits);
            }
            else
            {

                return key;
            }


        }
        #endregion

        #region SendSMS
        /// <summary>
        /// Only writes log rows for the number and text; strFlag and withPort are not read, and the
        /// result is true unless something throws before the return.
        /// </summary>
        public Boolean SendSMS(string strMobile, string Message, string strFlag, Boolean withPort)
        {
            try
            {

                if (LogTrace.ToUpper() == "TRUE")
                {
                    InsertLogs("WalletToPhoneReminder", "Sending SMS for MobileNo: " + strMobile);
                }
                // This entry is written whatever the LogTrace setting, so the full message text
                // always reaches the logs table.
                InsertLogs("WalletToPhoneReminder", "Sent SMS for MobileNo: " + strMobile + " SMSText : " + Message);
                return true;
            }
            catch (Exception ex)
            {
                if (LogTrace.ToUpper() == "TRUE")
                {
                    InsertLogs("WalletToPhoneReminder", "Error occured in Sending SMS " + ex.Message);
                }
                return false;
            }


        }

        #endregion

        #region GetLongMessage
        /// <summary>
        /// Splits the message into 153-character segments, up to six of 153 plus an unbounded
        /// sixth, turns each character into hex and prefixes each segment with a header built from
        /// Port, the segment count and its sequence number, then concatenates all segments into one
        /// string.
        /// </summary>
        public string GetLongMessage(string strMessage)
        {
            long i;
            string sChar, sNibble, sMID, sNNN, sThirdPartHex, sFourthPartHex, sFifthPartHex, sSixthPartHex, singleMessage,Port;
            sMID = null;sChar = ""; sNibble = ""; sNNN = ""; sThirdPartHex = ""; sFourthPartHex = "";
            sFifthPartHex = ""; sSixthPartHex = ""; singleMessage = "";
            // Fixed header prefix placed before the count and sequence of every segment.
            Port = "050003C8";
            try
            {
                int intSeq;
                // Segment count, e.g. a 400-character message gives Ceiling(400 / 153.0) = 3. A
                // null message passes Len as 0 but then throws at the Length check below, so the
                // catch logs it and returns an empty string.
                intSeq = (int)Math.Ceiling(Microsoft.VisualBasic.Strings.Len(strMessage) / 153.0);


                // Inserted after a "0" in each header, so with 3 segments every header carries
                // "03".
                sNNN = intSeq.ToString();
                // The first segment, characters 1 to 153, is built only when the message holds at
                // least 153 characters.
                if (strMessage.Length >= 153)
                {

                    for (int x = 1; x <= 153; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        // Asc returns the character code, Hex renders it in upper-case hex, and
                        // the padding below only affects codes under 16, so "A" becomes "41" and a
                        // tab becomes "09".
                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        singleMessage = singleMessage + sNibble;
                    }
                    

                    // The first segment alone carries the extra "000040" lead; for 3 segments the
                    // result starts "000040" + Port + "03" + "01" followed by 306 hex digits.
                    singleMessage = "000040" + Port + "0" + sNNN + "01" + singleMessage;
                }

                // Second segment covers characters 154 to 306, or to the end if shorter; sMID
                // starts as null, which C# concatenation treats as empty.
                if (strMessage.Length > 153)
                {

                    // Caps the loop at this segment's last character so the next block picks up
                    // from 307.
                    if (strMessage.Length >= 306)
                    {
                        i = 306;
                    }
                    else
                    {
                        i = strMessage.Length;
                    }

                    for (int x = 154; x <= i; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        sMID = sMID + sNibble;

                    }

                    // Later headers omit the "000040" lead and differ only in the trailing
                    // sequence number, here "02".
                    sMID = Port + "0" + sNNN + "02" + sMID;



                }

                // Third segment, characters 307 to 459, tagged "03"; for the 400-character example
                // it holds characters 307 to 400.
                if (strMessage.Length > 306)
                {

                    if (strMessage.Length >= 459)
                    {
                        i = 459;
                    }
                    else
                    {
                        i = strMessage.Length;
                    }

                    for (int x = 307; x <= i; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        sThirdPartHex = sThirdPartHex + sNibble;

                    }


                    sThirdPartHex = Port + "0" + sNNN + "03" + sThirdPartHex;

                }

                // Fourth segment, characters 460 to 612, tagged "04".
                if (strMessage.Length > 459)
                {

                    if (strMessage.Length >= 612)
                    {
                        i = 612;
                    }
                    else
                    {
                        i = strMessage.Length;
                    }


                    for (int x = 460; x <= i; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        sFourthPartHex = sFourthPartHex + sNibble;

                    }

                    sFourthPartHex = Port + "0" + sNNN + "04" + sFourthPartHex;

                }


                // Fifth segment, characters 613 to 765, tagged "05".
                if (strMessage.Length > 612)
                {

                    if (strMessage.Length >= 765)
                    {
                        i = 765;
                    }
                    else
                    {
                        i = strMessage.Length;
                    }

                    for (int x = 613; x <= i; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        sFifthPartHex = sFifthPartHex + sNibble;

                    }

                    sFifthPartHex = Port + "0" + sNNN + "05" + sFifthPartHex;

                }


                // Sixth segment takes every remaining character with no upper cap, tagged "06".
                if (strMessage.Length > 765)
                {

                    for (int x = 766; x <= strMessage.Length; x++)
                    {

                        sChar = strMessage.Substring(x - 1, 1);

                        var sCharAsc = Microsoft.VisualBasic.Strings.Asc(sChar);

                        sNibble = Microsoft.VisualBasic.Conversion.Hex(sCharAsc);

                        if (sNibble.Length < 2)
                        {
                            //add "0" to sNibble
                            sNibble = "0" + sNibble;
                        }

                        sSixthPartHex = sSixthPartHex + sNibble;

                    }

                    sSixthPartHex = Port + "0" + sNNN + "06" + sSixthPartHex;

                }

                // Segments that were not built are still empty strings, so they add nothing to the
                // joined result.
                var strNibble = singleMessage + sMID + sThirdPartHex + sFourthPartHex + sFifthPartHex + sSixthPartHex;
                return strNibble.TrimEnd();

            }
            catch (Exception ex)
            {
                // Failures are logged and reported as an empty string, which callers cannot tell
                // apart from an empty payload.
                this.InsertLogs("WalletToPhoneReminder", "Error occured GetLongMessage " + ex.Message);
                return "";
            }
        }
        #endregion

        #region PushNotification

        /// <summary>
        /// Wraps the text in an inbox-and-notification payload for sender.UserID, posts it to the
        /// PushSingleNotification endpoint and logs the parsed reply; it returns true whenever no
        /// exception occurs, whatever the reply says, and false on any exception, including a null
        /// sender.
        /// </summary>
        public bool PushNotification(string NotificationText, User_Master sender )
        {


            try
            {
                InsertLogs("PushNotification", "PushNotification :" + NotificationText + " To sender"+sender.UserID);
                MSingleNotification singleNotif = new MSingleNotification
                {
                    UserID = sender.UserID,
                    Subject = "Wallet to Phone Reminder",
                    Body = NotificationText,
                    Generator = "WallettoPhoneReminder",
                    isNotification = true,
                    isInbox = true,
                    isPayment = false,
                    isDebit = false,
                    isRequest = false,
                    isMerchant = false,
                    Flag = 0,
                    AdditionalData = null,
                    Image = null,
                    RefNo = "",
                    NotifType =0 
                };
                // IsoDateTimeConverter makes any date fields serialise in ISO 8601 form.
                string json = JsonConvert.SerializeObject(singleNotif, new Newtonsoft.Json.Converters.IsoDateTimeConverter());

                // PostAPI throws on network or HTTP errors, and those land in the catch below.
                string NotificationSent = PostAPI("PushSingleNotification", json);

                // A reply that is not valid JSON for NotificationResponse throws here and also
                // turns the result into false.
                NotificationResponse notificationResponse = JsonConvert.DeserializeObject<NotificationResponse>(NotificationSent);
                InsertLogs("PushNotification", "NotificationResponse" + serializeToJSON(notificationResponse));
                return true;
            }
            catch (Exception ex)
            {
                InsertLogs("PushNotification", "Error :" + ex.Message);
                return false;
            }
        }
        #endregion

        #region POST API
        /// <summary>
        /// Posts jsonString as a UTF-8 JSON body to RestAPI + APIFunction and returns the response
        /// body as text; it has no catch, so timeouts and non-success HTTP statuses surface as
        /// WebException to the caller.
        /// </summary>
        public string PostAPI(string APIFunction, string jsonString)
        {
            // Sets the protocol on the process-wide ServicePointManager, so it affects every later
            // HTTP request in the process, not only this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


            string strResponse = null;
            string strServer = RestAPI + APIFunction;
            HttpWebRequest request = WebRequest.Create(strServer) as HttpWebRequest;

            // Timeout is in milliseconds: 180000 ms is 3 minutes.
            request.Timeout = 180000; // 3 minutes Timeout
                          

            // Disabling keep-alive gives each call a fresh connection.
            request.KeepAlive = false;
            request.Method = "POST";

            // ContentLength must be the byte count, not the character count, so the body is
            // encoded first and measured afterwards.
            byte[] byteArray = Encoding.UTF8.GetBytes(jsonString);

            request.ContentLength = byteArray.Length;
            request.ContentType = @"application/json";

            Stream requestStream = request.GetRequestStream();
            requestStream.Write(byteArray, 0, byteArray.Length);
            requestStream.Close();

            // The using blocks below dispose the response and its reader even if reading fails.
            HttpWebResponse httpresponse = request.GetResponse() as HttpWebResponse;

            Encoding enc = System.Text.Encoding.GetEncoding("UTF-8");
            using (httpresponse)
            using (StreamReader responseStream = new StreamReader(httpresponse.GetResponseStream(), enc))
            {
                strResponse = responseStream.ReadToEnd();
            }

            return strResponse;
        }

        #endregion

        #region single functions

        /// <summary>
        /// Inserts one User_Inbox row from inb and returns the new ID as text, or an empty string
        /// on any failure.
        /// </summary>
        public String PushSingleInbox(MInbox inb)
        {
            InsertLogs("Fucntions", "PushSingleInbox " +serializeToJSON(inb));
            SqlConnection SqlConnection1 = new SqlConnection(this.connection);

            try
            {

                if (SqlConnection1.State == ConnectionState.Open)
                {
                    SqlConnection1.Close();
                }

                decimal intID = 0;
                string strCommandResult = "";
                SqlConnection1.Open();
                // Open either succeeds or throws, so this check does not add a separate failure
                // path.
                if (SqlConnection1.State == ConnectionState.Open)
                {

                    String strCommand = @"INSERT INTO User_Inbox (UserID,Subject,Body,isDeleted,isRead,isViewed,isArchived,isInbox,isPayment,isDebit,isRequest,isMerchant,Flag,Generator,DateGenerated)
                                    OUTPUT Inserted.ID
                                    VALUES
                                    (@UserID,@Subject,@Body,@isDeleted,@isRead,@isViewed,@isArchived,@isInbox,@isPayment,@isDebit,@isRequest,@isMerchant,@Flag,@Generator,@DateGenerated)";

                    
                    


                    SqlCommand cmdCommand = new SqlCommand(strCommand, SqlConnection1);
                    cmdCommand.Parameters.Clear();

                    cmdCommand.Parameters.AddWithValue("@UserID", inb.UserID);
                    cmdCommand.Parameters.AddWithValue("@Subject", inb.Subject);
                    cmdCommand.Parameters.AddWithValue("@Body", inb.Body);
                    cmdCommand.Parameters.AddWithValue("@isDeleted", inb.isDeleted);
                    cmdCommand.Parameters.AddWithValue("@isRead", inb.isRead);
                    cmdCommand.Parameters.AddWithValue("@isViewed", inb.isViewed);
                    cmdCommand.Parameters.AddWithValue("@isArchived", inb.isArchived);
                    cmdCommand.Parameters.AddWithValue("@isInbox", inb.isInbox);
                    cmdCommand.Parameters.AddWithValue("@isPayment", inb.isPayment);
                    cmdCommand.Parameters.AddWithValue("@isDebit", inb.isDebit);
                    cmdCommand.Parameters.AddWithValue("@isRequest", inb.isRequest);
                    cmdCommand.Parameters.AddWithValue("@isMerchant", inb.isMerchant);
                    cmdCommand.Parameters.AddWithValue("@Flag", inb.Flag);
                    cmdCommand.Parameters.AddWithValue("@Generator", inb.Generator);
                    cmdCommand.Parameters.AddWithValue("@DateGenerated", inb.DateGenerated);


                    // The unboxing cast needs the OUTPUT column to come back as a decimal; any
                    // other type throws InvalidCastException, which the catch turns into "".
                    intID = (decimal)cmdCommand.ExecuteScalar();

                    
                }
                SqlConnection1.Close();



                InsertLogs("Fucntions", "PushSingleInbox intID: " + strCommandResult);
                return intID.ToString();

            }
            catch (Exception ex)
            {
                SqlConnection1.Close();
                InsertLogs("PushSingleInbox", "Error occurred " + ex.Message);
                // An empty string signals failure to the caller; a successful insert returns a
                // numeric ID such as "42".
                return "";
            }
        }


        /// <summary>
        /// Stamps this instance's srv_dateProcessed, reads all instance rows and returns whether
        /// this instance should work: true when its row is ON, or when auto-switch lets it take
        /// over from a stale ON instance; false on any exception unless already set true.
        /// </summary>
        public bool checkSrvMaintenanceAndProcess()
        {
            bool isServiceOn = false;
            try
            {
                InsertLogs("checkSrvMaintenanceAndProcess", "START service name = " + srvName);

                // The heartbeat is written before the rows are read, so this instance's own row
                // comes back fresh; the stamp format matches the one the reader parses.
                string isUpdated = updateService("srv_dateProcessed", DateTime.Now.ToString("yyyyMMddHHmmssfff"));

                if (isUpdated.Trim().ToLower().Equals("error") || isUpdated.Trim().ToLower().Equals("false"))
                {
                    InsertLogs("ERROR", "Couldnt update dateProcessed for " + srvName);
                }

                // The reader returns null on a database error and an empty list when the table has
                // no rows; both end in the "will not run" branch.
                List<WindowsServiceDescription> windowsServicesDescription = getWalletToPhoneReminderServicesDetails();

                if (windowsServicesDescription != null && windowsServicesDescription.Count != 0)
                {

                    foreach (WindowsServiceDescription srv in windowsServicesDescription)
                    {

                        // Names are compared trimmed and case-insensitively; the result reflects
                        // the status as read, before any switch below.
                        if (srv.srv_name.Trim().ToLower().Equals(srvName.Trim().ToLower()))
                        {
                            isServiceOn = doContinueProcess(srv.srv_status);
                        }

                        if (srv_autoSwitch)
                        {
                            // A row counts as stale when its last heartbeat plus
                            // srv_minutesToNotifyMaintenance minutes is not after now, e.g. with
                            // 10 minutes a row stamped at 09:00 is stale from 09:10; only stale
                            // rows that are still ON trigger a takeover.
                            if (srv.srv_dateProcessed.AddMinutes(srv_minutesToNotifyMaintenance) <= DateTime.Now && srv.srv_status.Trim().ToUpper().Equals("ON"))
                            {


                                // This lookup uses exact string equality on srv_name.
                                WindowsServiceDescription currentService = windowsServicesDescription.Find(s => s.srv_name == srvName);
                                string isUpdatedDownServiceStatus = "";

                                if (currentService != null)
                                {
                                    // Priority 1 takes over at once: updateService sets this
                                    // instance's status ON and the stale row's status OFF in one
                                    // batch.
                                    if (currentService.priority == 1)
                                    {
                                        InsertLogs("checkSrvMaintenanceAndProcess", "WalletToPhoneReminder SERVICES STATUS BEFORE SWITCH " + serializeToJSON(windowsServicesDescription));

                                        isUpdatedDownServiceStatus = updateService("srv_status", "ON", srv.srv_name);

                                        if (isUpdatedDownServiceStatus.Trim().ToLower().Equals("error") || isUpdatedDownServiceStatus.Trim().ToLower().Equals("false"))
                                        {
                                            InsertLogs("ERROR", "Couldnt update STATUS for " + srvName + " and Down Sevice : " + srv.srv_name);
                                        }

                                        // Set to true even when the status update failed; the
                                        // failure is only logged.
                                        isServiceOn = true;
                                    }
                                    else if (currentService.priority == 0)
                                    {
                                        InsertLogs("Error", "ERROR Invalid Priority 0 for current service srvname = " + srvName);
                                    }
                                    else
                                    {
                                        bool changeCurrentServiceStatus = false;
                                        // For priority n, every instance with priority 1 to n-1
                                        // must be stale before this one takes over, e.g. at
                                        // priority 3 with priority 1 stale and priority 2 fresh
                                        // the loop breaks and nothing changes.
                                        for (int i = 1; i < currentService.priority; i++)
                                        {
                                            int intPriority = i;
                                            WindowsServiceDescription downService = windowsServicesDescription.Find(s => s.priority == intPriority);
                                            // A missing priority only logs a warning and leaves
                                            // changeCurrentServiceStatus as set by the previous
                                            // step, which for a gap at priority 1 is still false.
                                            if (downService != null)
                                            {
                                                if (downService.srv_dateProcessed.AddMinutes(srv_minutesToNotifyMaintenance) <= DateTime.Now)
                                                {
                                                    changeCurrentServiceStatus = true;
                                                }
                                                else
                                                {
                                                    changeCurrentServiceStatus = false;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                InsertLogs("checkSrvMaintenanceAndProcess", "WARNING Invalid Priority Sequence - No services with priority between 1 and " + (currentService.priority - 1) + " were found and current service priority is not 1 - Current service will be turned ON");
                                            }
                                        }

                                        // Takes over with the same combined update as the
                                        // priority-1 branch.
                                        if (changeCurrentServiceStatus)
                                        {
                                            isUpdatedDownServiceStatus = updateService("srv_status", "ON", srv.srv_name);

                                            if (isUpdatedDownServiceStatus.Trim().ToLower().Equals("error") || isUpdatedDownServiceStatus.Trim().ToLower().Equals("false"))
                                            {
                                                InsertLogs("ERROR", "Couldnt update STATUS for " + srvName + " and Down Service : " + srv.srv_name);
                                            }
                                            isServiceOn = true;
                                        }

                                    }

                                    // A back-office notification is raised only when the switch
                                    // update reported at least one changed row.
                                    if (isUpdatedDownServiceStatus.Trim().ToLower().Equals("true"))
                                    {
                                        Modules_Notifications notif = new Modules_Notifications
                                        {
                                            subject = "Service Maintenance",
                                            body = "AutoSwitch Mode OFF : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status,
                                            date = DateTime.Now,
                                            module_name = "WalletToPhoneReminder",
                                            priority = 1
                                        };

                                        string isPushed = pushBOModuleNotification(notif);

                                        if (isPushed.ToLower().Trim().Equals("false") || isPushed.ToLower().Equals("error"))
                                        {
                                            InsertLogs("checkSrvMaintenanceAndProcess", "ERROR NOT NOTIFIED => AutoSwitch Mode OFF : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status);
                                        }
                                        else
                                        {
                                            InsertLogs("checkSrvMaintenanceAndProcess", "ERROR NOTIFIED => AutoSwitch Mode OFF : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status);
                                        }

                                    }
                                }
                                else
                                {
                                    InsertLogs("ERROR", "Couldnt find current service with srvname = " + srvName);
                                }
                            }
                        }
                        else
                        {
                            // Without auto-switch every stale row, whatever its status and
                            // including an OFF one, raises a notification on each call.
                            if (srv.srv_dateProcessed.AddMinutes(srv_minutesToNotifyMaintenance) <= DateTime.Now)
                            {
                                Modules_Notifications notif = new Modules_Notifications
                                {
                                    subject = "Service Maintenance",
                                    body = "AutoSwitch Mode " + (srv_autoSwitch ? "ON" : "OFF") + "  : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status,
                                    date = DateTime.Now,
                                    module_name = "WalletToPhoneReminder",
                                    priority = 1
                                };

                                string isPushed = pushBOModuleNotification(notif);

                                if (isPushed.ToLower().Trim().Equals("false") || isPushed.ToLower().Equals("error"))
                                {
                                    InsertLogs("checkSrvMaintenanceAndProcess", "ERROR NOT NOTIFIED => AutoSwitch Mode OFF : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status);
                                }
                                else
                                {
                                    InsertLogs("checkSrvMaintenanceAndProcess", "ERROR NOTIFIED => AutoSwitch Mode OFF : Service " + srv.srv_name + " not running since " + (int)(DateTime.Now - srv.srv_dateProcessed).TotalMinutes + " minutes. Service " + srv.srv_name + " status is currently " + srv.srv_status);
                                }

                            }
                        }






                    }

                }
                else
                {
                    InsertLogs("ERROR", "Process will not run : services list nullOrEmpty");
                }
                InsertLogs("checkSrvMaintenanceAndProcess", "END Is Service On = " + isServiceOn);
                // The returned flag is the only value the caller receives; details of failed
                // updates and notifications are in the logs only.
                return isServiceOn;
            }
            catch (Exception ex)
            {
               
                InsertLogs("ERROR", "Is Service On = " + isServiceOn + " - Exception message : " + ex.Message);
                return isServiceOn;
            }
        }



        /// <summary>
        /// Inserts a Modules_Notifications row flagged as an unread pop-up and returns "True" or
        /// "False" from bool.ToString(), or "error" on an exception; callers compare these
        /// case-insensitively.
        /// </summary>
        public string pushBOModuleNotification(Modules_Notifications notification)
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            try
            {
                InsertLogs("pushBOModuleNotification", "START notification : " + serializeToJSON(notification));
                conn = new SqlConnection(conString);
                cmd = new SqlCommand();
                string sql = "insert into Modules_Notifications (module_name, subject,body,priority,date,isNotificationPopUp,isRead)  output inserted.id values (@module_name, @subject,@body,@priority,@date,@isNotificationPopUp,@isRead) ";
                cmd.Connection = conn;

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                if(isTrace)
                {
                    InsertLogs("pushBOModuleNotification", "DBConnection Opened");
                    conn.Open();
                    
                }
                else
                {

                    conn.Open();
                }

                cmd.CommandText = sql;

                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@module_name", notification.module_name);
                cmd.Parameters.AddWithValue("@subject", notification.subject);
                cmd.Parameters.AddWithValue("@body", notification.body);
                cmd.Parameters.AddWithValue("@priority", notification.priority);
                cmd.Parameters.AddWithValue("@date", notification.date);
                cmd.Parameters.AddWithValue("@isNotificationPopUp",true);
                cmd.Parameters.AddWithValue("@isRead", false);

                // The cast assumes the id column is an int; a different type throws and the method
                // returns "error".
                int generatedID = (int)cmd.ExecuteScalar();
                
                conn.Close();
                // bool.ToString() yields "True" or "False" with a capital letter, which is why
                // callers lowercase the result before comparing.
                string isAdded = (generatedID >= 1).ToString();
                if (isTrace)
                {
                    InsertLogs("pushBOModuleNotification", "DBConnection Closed");
                }
                InsertLogs("pushBOModuleNotification", "END Notification Added :  " + isAdded + ", GeneratedID : " + generatedID);
                return isAdded;

            }
            catch (Exception ex)
            {
                InsertLogs("pushBOModuleNotification", "ERROR Exception message : " + ex.Message);
                return "error";
            }
            finally
            {
                // Closes the connection if an exception left it open.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }



        /// <summary>
        /// Sets one column on this instance's WalletToPhoneReminder_SrvDetails row and, when
        /// downSrvName is given, also sets that row's srv_status to OFF in the same batch; it
        /// returns "True" when at least one row changed, "False" when none did, and "error" on an
        /// exception.
        /// </summary>
        private string updateService(string field, string value, string downSrvName = "")
        {
            SqlCommand cmd = null;
            SqlConnection conn = null;
            try
            {
                InsertLogs("updateService", "START Parameters : field = " + field + ", value = " + value + ", srvName = " + srvName);
                conn = new SqlConnection(conString);
                cmd = new SqlCommand();

                cmd.Connection = conn;

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                if(isTrace)
                {
                    InsertLogs("updateService", "DBConnection Opened");
                    conn.Open();
                }
                else
                {
                    conn.Open();
                }

                string sql;
                
                // An empty downSrvName, the default, updates only this instance's row.
                if (downSrvName.Equals(""))
                {
                    // field is placed into the SQL text as-is, while value goes through a
                    // parameter, so field must be a column name; the callers here pass only
                    // "srv_dateProcessed" or "srv_status".
                    sql = "update WalletToPhoneReminder_SrvDetails set " + field + " =@value where srv_name=@srvName";
                    cmd.CommandText = sql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@value", value);
                    cmd.Parameters.AddWithValue("@srvName", srvName);
                }
                else
                {
                    // Two statements in one batch, the second switching the named stale instance
                    // to OFF.
                    sql = "update WalletToPhoneReminder_SrvDetails set " + field + " =@value where srv_name=@srvName\r\n" +
                              "                              update WalletToPhoneReminder_SrvDetails set srv_status =@OFF where srv_name=@downSrvName ";
                    cmd.CommandText = sql;

                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@value", value);
                    cmd.Parameters.AddWithValue("@OFF","OFF");
                    cmd.Parameters.AddWithValue("@srvName", srvName);
                    cmd.Parameters.AddWithValue("@downSrvName", downSrvName);
                }
                
                // For the two-statement batch this is the total across both updates, so "True"
                // does not show that both rows changed.
                int changedRows = cmd.ExecuteNonQuery();
                conn.Close();
                string isUpdated = (changedRows >= 1).ToString();
                if(isTrace)
                {
                    InsertLogs("updateService", "DBConnection Closed");
                }
                InsertLogs("updateService", "END Update Status : " + isUpdated);
                return isUpdated;

            }
            catch (Exception ex)
            {
                InsertLogs("updateService", "ERROR Exception message : " + ex.Message);
                return "error";
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Reads every WalletToPhoneReminder_SrvDetails row into WindowsServiceDescription objects;
        /// it returns an empty list when the table is empty and null when anything throws,
        /// including a parse error on a single row.
        /// </summary>
        private List<WindowsServiceDescription> getWalletToPhoneReminderServicesDetails()
        {
            List<WindowsServiceDescription> returnedServices = null;
            WindowsServiceDescription service = null;
            SqlCommand cmd = null;
            SqlConnection conn = null;
            SqlDataReader rdr = null;
            
            
            try
            {
                InsertLogs("getWalletToPhoneReminderServicesDetails", "START No Parameters are available");
                conn = new SqlConnection(conString);
                cmd = new SqlCommand();

                // The list is created before the query runs, so a table with no rows yields an
                // empty list rather than null.
                returnedServices = new List<WindowsServiceDescription>();
                string sql = "select * from WalletToPhoneReminder_SrvDetails ";
                cmd.Connection = conn;

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                if(isTrace)
                {
                    InsertLogs("getWalletToPhoneReminderServicesDetails", "DBConnection Opened");
                    conn.Open();
                }
                else
                {
                    conn.Open();
                }

                cmd.CommandText = sql;
                rdr = cmd.ExecuteReader();

                

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        service = new WindowsServiceDescription();
                        // A column value is never null here, only DBNull, whose ToString is an
                        // empty string, so a NULL id reaches int.Parse("") and throws.
                        service.id = rdr["id"] == null ? 0 : int.Parse(rdr["id"].ToString());
                        // Both date columns hold text in the yyyyMMddHHmmssfff format the
                        // heartbeat writes; NULL or empty becomes DateTime.MinValue, which makes
                        // that row count as stale.
                        service.srv_dateCreated = (rdr["srv_dateCreated"] == null || rdr["srv_dateCreated"].ToString().Equals("")) ? DateTime.MinValue : DateTime.ParseExact(rdr["srv_dateCreated"].ToString(), "yyyyMMddHHmmssfff", null);
                        service.srv_dateProcessed = (rdr["srv_dateProcessed"] == null || rdr["srv_dateProcessed"].ToString().Equals("")) ? DateTime.MinValue : DateTime.ParseExact(rdr["srv_dateProcessed"].ToString(), "yyyyMMddHHmmssfff", null);
                        service.srv_name = rdr["srv_name"] == null ? "" : rdr["srv_name"].ToString();
                        service.srv_status = rdr["srv_status"] == null ? "" : rdr["srv_status"].ToString();
                        // These two columns test for DBNull directly, so NULL reads as 0; priority
                        // 0 is later logged as invalid for the current instance.
                        service.srv_TreatedBy = rdr["srv_TreatedBy"] == DBNull.Value ? 0 : int.Parse(rdr["srv_TreatedBy"].ToString());
                        service.priority = rdr["priority"] == DBNull.Value ? 0 : int.Parse(rdr["priority"].ToString());

                        returnedServices.Add(service);
                    }
                   
                }

                conn.Close();
                if (isTrace)
                {
                    InsertLogs("getWalletToPhoneReminderServicesDetails", "DBConnection Closed");
                }
                InsertLogs("getWalletToPhoneReminderServicesDetails", "END Returned services : " + serializeToJSON(returnedServices));
                // Closing the connection above also ends the open reader.
                return returnedServices;
            }
            catch(Exception ex)
            {
                InsertLogs("getWalletToPhoneReminderServicesDetails", "ERROR Exception message : " + ex.Message);
                // Null tells the caller the read failed, as opposed to an empty table.
                return null;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

        }


        #endregion
        #region FUNCTIONS

        /// <summary>
        /// True only for "ON" after trimming, in any letter case; a null status throws.
        /// </summary>
        private bool doContinueProcess(string status)
        {
            return status.Trim().ToUpper().Equals("ON");
        }
        /// <summary>
        /// Uses the Json.NET default settings, used here only to put objects into log text.
        /// </summary>
        private string serializeToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        #endregion
    }
}
