using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    /// <summary>
    /// Maps the Transactions table; ID is an identity column. TimeStampCreated and TimeStampSent
    /// are strings in the yyMMddHHmmssfff format.
    /// </summary>
    [Table("Transactions")]
    public class Transactions
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public string TranSimID { get; set; }

        public string TimeStampCreated { get; set; }

        public string TimeStampSent { get; set; }

        public string SenderPhone { get; set; }

        public string ReceiverPhone { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }
    }
}
