/*
 * Describes a row of the DynamicText table: a decimal key that the database generates on insert, a
 * byte client type, four text columns and a byte flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    [Table("DynamicText")]
    public class DynamicText
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal ID { get; set; }
        
        public byte ClientType { get; set; }
        
        public string Form { get; set; }
        
        public string Functions { get; set; }
        
        public string Event { get; set; }
        
        public string CurrentText { get; set; }
       
        public byte isLatin { get; set; }
    }
}
