/*
 * Maps rows of dbo.Enrollment, each pairing a UserId with a ClassId; Id is assigned by the
 * database and read back on insert.
 */
namespace EadTermProject.Models
{
    using System.Data.Linq.Mapping;

    [Table(Name = "dbo.Enrollment")]
    public class Enrollment
    {
        [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int UserId { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int ClassId { get; set; }
    }
}
