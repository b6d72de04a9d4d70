/*
 * Maps rows of dbo.Class for LINQ to SQL; Id is an identity key filled in on insert, and Name
 * holds up to 50 characters.
 */
namespace EadTermProject.Models
{
    using System.Data.Linq.Mapping;

    [Table(Name = "dbo.Class")]
    public class Class
    {
        [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column(DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Name { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int CreaterId { get; set; }
    }
}
