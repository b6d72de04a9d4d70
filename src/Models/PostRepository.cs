/*
 * Static post access through SystemDataContext.Current, so all calls in one request share a single
 * context.
 */
namespace EadTermProject.Models
{
    using System.Collections.Generic;
    using System.Linq;

    public class PostRepository
    {
        private static SystemDataContext ctx { get { return SystemDataContext.Current; } }

        public static void Post(Post p)
        {
            ctx.Posts.InsertOnSubmit(p);
            ctx.SubmitChanges();
        }

        public static Post Find(Post p)
        {
            // Only p.Id is read, and First throws when no post has that Id.
            return ctx.Posts.First(a => a.Id == p.Id);
        }

        public static List<Post> ClassPosts(int ClassId)
        {
            return ctx.Posts.Where(a => a.ClassId == ClassId).ToList();
        }
    }
}
