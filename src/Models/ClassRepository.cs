namespace EadTermProject.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class ClassRepository
    {
        private static SystemDataContext ctx { get { return SystemDataContext.Current; } }

        public static List<Class> TClasses(int Id)
        {
            var T = from a in ctx.Classes
                    select a;
            var TClasses = from a in T
                           where a.CreaterId == Id
                           select a;
            List<Class> found = null;
            found = TClasses.ToList();
            return found;
        }

        public static List<Class> SClasses(int Id)
        {
            List<Class> found = new List<Class>();
            var E = from a in ctx.Enrollments
                    select a;
            var SClasses = from a in E
                           where a.UserId == Id
                           select a;
            foreach (var e in SClasses)
            {
                Class c = null;
                c = ctx.Classes.First(a => a.Id == e.ClassId);
                if (c != null)
                {
                    found.Add(c);
                }
            }

            return found;
        }

        public static Class Class(int Id)
        {
            Class found = ctx.Classes.First(a => a.Id == Id);
            return found;
        }

        public static void AddClass(Class c)
        {
            ctx.Classes.InsertOnSubmit(c);
            ctx.SubmitChanges();
        }
    }
}
