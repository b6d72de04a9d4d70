/*
 * Static user access through SystemDataContext.Current, so ChangeStatus can save a user that
 * getUser loaded on the same context.
 */
namespace EadTermProject.Models
{
    using System.Collections.Generic;
    using System.Linq;

    public class UserRepository
    {
        private static SystemDataContext ctx { get { return SystemDataContext.Current; } }

        public static List<User> getAll()
        {
            return ctx.Users.ToList();
        }

        public static User getUser(int Id)
        {
            return ctx.Users.First(a => a.Id == Id);
        }

        public static void ChangeStatus(int Id)
        {
            User u = getUser(Id);
            // Toggles between Block and Active; any other status, null included, becomes Block.
            u.Status = u.Status == "Block" ? "Active" : "Block";
            ctx.SubmitChanges();
        }
    }
}
