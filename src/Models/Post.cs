/*
 * Maps rows of dbo.Post for LINQ to SQL, each linked to a ClassId and a UserId, with a timestamp,
 * a name and a count.
 */
namespace EadTermProject.Models
{
    using System.Data.Linq.Mapping;

    [Table(Name = "dbo.Post")]
    public class Post
    {
        /// <summary>
        /// The database fills this in on insert, and LINQ to SQL copies it back into the object.
        /// </summary>
        [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int ClassId { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int UserId { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public System.DateTime DateTime { get; set; }

        [Column(DbType = "NVarChar(260) NOT NULL", CanBeNull = false)]
        public string Name { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int Count { get; set; }
    }
}
