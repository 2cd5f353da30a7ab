using System.Data.Entity;
using DBModel;

namespace WalletToPhoneReminder
{
    /// <summary>
    /// Entity Framework context on the "DataContext" connection string. The database exists
    /// already: App.config turns database initialization off for this context.
    /// </summary>
    public class DataContext : DbContext
    {
        public DataContext() : base("name=DataContext")
        {
        }

        public DbSet<Transactions> MTransactions { get; set; }
        public DbSet<User_Master> MUser_Master { get; set; }
        public DbSet<DynamicText> MDynamicText { get; set; }
        public DbSet<REC_Config> MREC_Config { get; set; }
        public DbSet<WalletToPhoneReminder_Config> MWalletToPhoneReminder_Config { get; set; }
        public DbSet<MobilesConfig> MMobilesConfig { get; set; }
    }
}
