using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    /// <summary>
    /// Maps the MobilesConfig table: the codes and length of the mobile numbers of one area.
    /// </summary>
    [Table("MobilesConfig")]
    public class MobilesConfig
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }

        public string AreaCode { get; set; }

        public string InternationalCode { get; set; }

        public int MobileLength { get; set; }
    }
}
