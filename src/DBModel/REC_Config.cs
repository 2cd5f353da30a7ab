/*
 * Maps the REC_Config table to a database-generated decimal key and one int setting.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    [Table("REC_Config")]
    public class REC_Config
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }
        public int walletToExit_DaysToExpiry { get; set; }
    }
}
