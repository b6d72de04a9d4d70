/*
 * Reads and changes class membership rows through the shared SystemDataContext.Current.
 */
namespace EadTermProject.Models
{
    using System.Collections.Generic;
    using System.Linq;

    public class EnrollmentRepository
    {
        private static SystemDataContext ctx { get { return SystemDataContext.Current; } }

        /// <summary>
        /// Builds the member list with one user lookup per enrollment row, so a user enrolled twice
        /// appears twice.
        /// </summary>
        public static List<User> Members(int Id)
        {
            List<User> found = new List<User>();
            var enrollments = from a in ctx.Enrollments
                              where a.ClassId == Id
                              select a;
            foreach (var e in enrollments)
            {
                found.Add(UserRepository.getUser(e.UserId));
            }
            return found;
        }

        public static void Remove(int Id, int cId)
        {
            // Deletes only the first matching row, and throws InvalidOperationException if the
            // user is not enrolled in the class.
            Enrollment e = ctx.Enrollments.First(a => (a.UserId == Id) && (a.ClassId == cId));
            ctx.Enrollments.DeleteOnSubmit(e);
            ctx.SubmitChanges();
        }

        public static void Add(int Id, int cId)
        {
            // Each call inserts a new row and submits it at once.
            Enrollment e = new Enrollment();
            e.ClassId = cId;
            e.UserId = Id;
            ctx.Enrollments.InsertOnSubmit(e);
            ctx.SubmitChanges();
        }
    }
}
