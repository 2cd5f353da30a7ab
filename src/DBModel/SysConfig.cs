/*
 * Holds one row of the SysConfig table as a single object: a database-generated decimal key,
 * numeric limits typed as byte or short, string settings, bool and nullable bool flags, and three
 * binary blobs. Each property's C# type fixes the values it can hold. The class has no logic or
 * validation, so callers read and write these values directly.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    [Table("SysConfig")]
    public class SysConfig
    {
        /// <summary>
        /// Marked as generated by the database on insert, so new rows take their key from the
        /// database rather than from code.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }
        /// <summary>
        /// A short, so this and the other short settings range from -32768 to 32767.
        /// </summary>
        public short TranReversalTimeHourly { get; set; }
        /// <summary>
        /// A byte, so this and every other byte setting stays within 0 to 255; for example, an
        /// unchecked cast of 300 wraps to 44.
        /// </summary>
        public byte SessionTimeMinutely { get; set; }
        public short TranReversalTimeHourlyPOS { get; set; }
        public short TranSimulationTimeMinutely { get; set; }
        public short MaxTranSimulation { get; set; }
        public short MaxTranSimulationDaily { get; set; }
        /// <summary>
        /// The update settings are free-form strings, and nothing here constrains their format or
        /// length.
        /// </summary>
        public string MPappMinorUpdate { get; set; }
        public string MPappMajorUpdate { get; set; }
        public string POSappMinorUpdate { get; set; }
        public string POSappMajorUpdate { get; set; }
        /// <summary>
        /// Stored as a string, unlike the numeric limits around it, so any numeric use needs
        /// parsing.
        /// </summary>
        public string MaxPinHistory { get; set; }
        public byte MPmaxWrongPin { get; set; }
        public short MPmaxDaysExpiryPin { get; set; }
        public byte MPmaxWrongHeader { get; set; }
        public byte POSmaxWrongHeader { get; set; }
        public byte MPlengthAuthCode { get; set; }
        public byte MPlengthAuthCodePay { get; set; }
        public byte MPlengthActivationCode { get; set; }
        public byte MPlengthUnlockCode { get; set; }
        public byte MPmaxWrongAC { get; set; }
        public byte MPmaxDaysExpiryAC { get; set; }
        public byte MPmaxWrongUC { get; set; }
        public byte MPmaxDaysExpiryUC { get; set; }
        public byte POSlengthActivationCode { get; set; }
        public byte POSlengthUnlockCode { get; set; }
        public byte POSmaxWrongAC { get; set; }
        public byte POSmaxDaysExpiryAC { get; set; }
        public byte POSmaxWrongUC { get; set; }
        public byte POSmaxDaysExpiryUC { get; set; }
        /// <summary>
        /// The minimum and maximum lengths are separate columns, and nothing in this type checks
        /// that the minimum does not exceed the maximum.
        /// </summary>
        public byte MPpinMinLength { get; set; }
        public byte MPpinMaxLength { get; set; }
        public string MPpinEncoding { get; set; }
        /// <summary>
        /// Plain bool columns default to false on a new instance, while the nullable flags further
        /// down default to null.
        /// </summary>
        public bool MPpinUpperCase { get; set; }
        public bool MPpinCaseSensitive { get; set; }
        public short MPmaxQRusage { get; set; }
        public byte MPdaysQRexpiry { get; set; }
        public short MPmaxSubAcc { get; set; }
        public short MPmaxTipsPercentage { get; set; }
        public byte MPLiteMaxResendAC { get; set; }
        public byte MPLiteMaxWrongAC { get; set; }
        public short MPLiteMaxMinutesExpiryAC { get; set; }
        public byte MPLitemaxWrongUC { get; set; }
        public short MPLitemaxMinutesExpiryUC { get; set; }
        public byte MPLitemaxMonthlyPeriod { get; set; }
        public byte MPExpressMaxResendAC { get; set; }
        public byte MPExpressMaxWrongAC { get; set; }
        public short MPExpressMaxMinutesExpiryAC { get; set; }
        public string MPsupportMail { get; set; }
        public byte MPMaxrevesalNumber { get; set; }
        public byte MPMaxReversalTimeSpan { get; set; }
        public byte MPPayerBlockedTime { get; set; }
        public byte MPBranchExitExpiry { get; set; }
        public byte MaxWrongPass { get; set; }
        public string StartAppName { get; set; }
        public byte BO_PWDminCharacters { get; set; }
        public byte BO_PWDmaxCharacters { get; set; }
        public byte BO_UsernameminCharacters { get; set; }
        public byte BO_UsernamemaxCharacters { get; set; }
        public string BO_PWDEncoding { get; set; }
        public bool BO_PWDCaseSensitive { get; set; }
        public short BOOTPExpiryminutes { get; set; }
        public short BO_CallNotification { get; set; }
        public short MaxReportGeneration { get; set; }
        public short MaxReportGenerationTime { get; set; }
        public byte MaxReportGenerationTimeSpan { get; set; }
        public byte MPHistoryMaxTransactions { get; set; }
        public byte MPHistoryMaxMonths { get; set; }
        public byte MPLengthOTC { get; set; }
        public byte MPmaxMinutesExpiryOTC { get; set; }
        /// <summary>
        /// Nullable, so null is a third state distinct from false, and code that reads these flags
        /// must handle a missing value.
        /// </summary>
        public bool? ShowLinkAccountPolicy { get; set; }
        public bool? CheckAllowList { get; set; }
        public bool? GetAccountsConfig { get; set; }
        public bool? GetMerchantCategory { get; set; }
        public bool? GetMerchantRegion { get; set; }
        public bool? GetMobileConfig { get; set; }
        public bool? GetTextConfig { get; set; }
        public bool? isPayerCharge { get; set; }
        public bool? isPaymentCharge { get; set; }
        public byte MPLiteExpiryPeriod { get; set; }
        public bool? Wallet2ExitNotice { get; set; }
        /// <summary>
        /// Raw binary content; the array is null until it is set, and no size limit is declared
        /// here.
        /// </summary>
        public byte[] AvatarPicture { get; set; }
        public byte[] VideoIncomingRingtone { get; set; }
        public byte[] MessageIncomingRingtone { get; set; }
    }
}
