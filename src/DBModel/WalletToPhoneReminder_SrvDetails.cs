/*
 * Describes a row of the WalletToPhoneReminder_SrvDetails table: a database-generated decimal key,
 * name and status strings, two dates and an int.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    [Table("WalletToPhoneReminder_SrvDetails")]
    public class WalletToPhoneReminder_SrvDetails
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal id { get; set; }
        public string srv_name { get; set; }
        public string srv_status { get; set; }
        /// <summary>
        /// Both dates are held as strings, so this type does not check their format.
        /// </summary>
        public string srv_dateCreated { get; set; }
        public string srv_dateProcessed { get; set; }
        public int srv_TreatedBy { get; set; }
    }
}
