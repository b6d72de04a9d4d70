/*
 * Serves the teacher pages: listing and opening owned classes, creating a class, adding and
 * removing members, and posting with uploaded files. Every action first passes the role check in
 * OnActionExecuting and then reads the signed-in user's id from Session["UserId"]. Class stores
 * the opened class id in Session["Class"]. Add, Remove and Post act on that stored id, so a class
 * page must be opened before they are called. Data work goes through the static repositories, and
 * most views get the current User as their model.
 */
namespace EadTermProject.Controllers
{
    using EadTermProject.Models;
    using System.Web.Mvc;

    public class TeacherController : Controller
    {
        // Only a signed-in Teacher reaches these pages; anyone else goes to sign in.
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // A missing role casts to null and so also redirects. Setting Result stops the
            // requested action from running.
            if ((string)Session["Role"] != "Teacher") filterContext.Result = RedirectToAction("SignIn", "Home");
        }

        // GET: Teacher
        public ActionResult Index()
        {
            int Id = (int)Session["UserId"];
            ViewBag.title = "Teacher";
            ViewBag.Classes = ClassRepository.TClasses(Id);
            return View(UserRepository.getUser(Id));
        }

        public ActionResult Class(int Id)
        {
            ViewBag.Class = ClassRepository.Class(Id);
            int UserId = (int)Session["UserId"];
            // The owner check comes before Session["Class"] is set, so a teacher can only make a
            // class they created the current one.
            if (ViewBag.Class.CreaterId != UserId) return RedirectToAction("Index", "Teacher");
            Session["Class"] = Id;
            ViewBag.Classes = ClassRepository.TClasses(UserId);
            ViewBag.Member = EnrollmentRepository.Members(Id);

            return View(UserRepository.getUser(UserId));
        }

        public ActionResult AddClass()
        {
            int Id = (int)Session["UserId"];
            return View(UserRepository.getUser(Id));
        }

        public ActionResult Add(int Id)
        {
            // Throws if no class page was opened this session, since a null session value cannot
            // be unboxed to int.
            int cId = (int)Session["Class"];
            EnrollmentRepository.Add(Id, cId);
            return RedirectToAction("AddMember", "Teacher");
        }

        public ActionResult AddMember()
        {
            int Id = (int)Session["UserId"];
            ViewBag.Users = UserRepository.getAll();

            return View(UserRepository.getUser(Id));
        }

        public ActionResult Remove(int Id)
        {
            int cId = (int)Session["Class"];
            EnrollmentRepository.Remove(Id, cId);
            return Redirect("/Teacher/Class?Id=" + cId);
        }

        public ActionResult SaveClass(Class c)
        {
            int UserId = (int)Session["UserId"];
            // The owner comes from the session and replaces whatever the form posted.
            c.CreaterId = UserId;
            ClassRepository.AddClass(c);
            return View(UserRepository.getUser(UserId));


        }

        public ActionResult Post(Post p)
        {
            int UserId = (int)Session["UserId"];
            p.ClassId = (int)Session["Class"];
            p.UserId = UserId;
            p.DateTime = System.DateTime.Now;
            p.Name = Request.Files.Count > 0 ? Request.Files[0].FileName : null;
            p.Count = Request.Files.Count;
            try
            {
                PostRepository.Post(p);
                // Re-reads the saved post to learn its database Id, which names the upload
                // folders.
                Post found = PostRepository.Find(p);

                if (Request.Files.Count > 0)
                {
                    int count = Request.Files.Count;
                    // Files are walked from last to first, each into its own folder. For post 7
                    // with two files, these are Post_7_1 and then Post_7_0.
                    while (count > 0)
                    {
                        --count;
                        var file = Request.Files[count];

                        var pathString = Server.MapPath("~/Content/Posts/Post_" + found.Id + "_" + count);

                        System.IO.Directory.CreateDirectory(pathString);

                        pathString = System.IO.Path.Combine(pathString, System.IO.Path.GetFileName(file.FileName));
                        file.SaveAs(pathString);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure, in the insert or while saving files, only sets a message, and the
                // redirect below still runs.
                TempData["Message"] = "ERROR:" + e.Message;
            }
            return Redirect("/Teacher/Class?Id=" + p.ClassId);
        }
    }
}
