using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    /// <summary>
    /// Maps the WalletToPhoneReminder_Config table: the reminder days, the application URL sent
    /// in the SMS and the timer interval in milliseconds.
    /// </summary>
    [Table("WalletToPhoneReminder_Config")]
    public class WalletToPhoneReminder_Config
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }

        public int RemindAfterCreation { get; set; }

        public int RemindBeforeExpiry { get; set; }

        public string ApplicationURL { get; set; }

        public int srv_MsTimeDelay { get; set; }
    }
}
