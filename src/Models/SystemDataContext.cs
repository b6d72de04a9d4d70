namespace EadTermProject.Models
{
    using System.Configuration;
    using System.Data.Common;
    using System.Data.Linq;

    public class SystemDataContext : DataContext
    {
        public SystemDataContext() : base(Connection())
        {
        }

        // One context a request: a DataContext must not be shared between requests running at once.
        public static SystemDataContext Current
        {
            get
            {
                var items = System.Web.HttpContext.Current.Items;
                return (SystemDataContext)(items["SystemDataContext"] ?? (items["SystemDataContext"] = new SystemDataContext()));
            }
        }

        public Table<User> Users { get { return GetTable<User>(); } }

        public Table<Class> Classes { get { return GetTable<Class>(); } }

        public Table<Enrollment> Enrollments { get { return GetTable<Enrollment>(); } }

        public Table<Post> Posts { get { return GetTable<Post>(); } }

        // The provider named in Web.config: System.Data.SqlClient on SQL Server, or the stand-in.
        private static DbConnection Connection()
        {
            var setting = ConfigurationManager.ConnectionStrings["SystemDataContext"];
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            connection.ConnectionString = setting.ConnectionString;
            return connection;
        }
    }
}
