using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DBModel
{
    /// <summary>
    /// Maps the User_Master table; UserID is an identity column. MobileNo is stored encrypted.
    /// </summary>
    [Table("User_Master")]
    public class User_Master
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public long UserID { get; set; }

        public string MobileNo { get; set; }

        public string Fname { get; set; }

        public string Lname { get; set; }
    }
}
