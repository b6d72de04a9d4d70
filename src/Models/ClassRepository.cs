/*
 * Provides static queries and inserts for classes, all through the shared
 * SystemDataContext.Current returned by ctx.
 */
namespace EadTermProject.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class ClassRepository
    {
        private static SystemDataContext ctx { get { return SystemDataContext.Current; } }

        /// <summary>
        /// Returns the classes whose CreaterId matches the given id, or an empty list if there are
        /// none.
        /// </summary>
        public static List<Class> TClasses(int Id)
        {
            var TClasses = from a in ctx.Classes
                           where a.CreaterId == Id
                           select a;
            return TClasses.ToList();
        }

        /// <summary>
        /// Finds the classes a user is enrolled in, with one class lookup per enrollment, in
        /// enrollment order.
        /// </summary>
        public static List<Class> SClasses(int Id)
        {
            List<Class> found = new List<Class>();
            var enrollments = from a in ctx.Enrollments
                              where a.UserId == Id
                              select a;
            foreach (var e in enrollments)
            {
                Class c = ctx.Classes.First(a => a.Id == e.ClassId);
                if (c != null)
                {
                    found.Add(c);
                }
            }

            return found;
        }

        public static Class Class(int Id)
        {
            // First throws InvalidOperationException when no class has this Id.
            Class found = ctx.Classes.First(a => a.Id == Id);
            return found;
        }

        public static void AddClass(Class c)
        {
            ctx.Classes.InsertOnSubmit(c);
            // Submits at once, so the row exists when this method returns.
            ctx.SubmitChanges();
        }
    }
}
