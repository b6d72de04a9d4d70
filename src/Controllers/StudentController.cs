/*
 * Student pages, reached only when the session role is "Student". Each action reads UserId from
 * the session and lists that student's classes, and Class also stores the chosen class id in
 * Session["Class"] for later requests.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EadTermProject.Models;

namespace EadTermProject.Controllers
{
    public class StudentController : Controller
    {
        // Only a signed-in Student reaches these pages; anyone else goes to sign in.
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if ((string)Session["Role"] != "Student") filterContext.Result = RedirectToAction("SignIn", "Home");
        }

        // GET: /Student/
        public ActionResult Index()
        {
            // Setting filterContext.Result in the guard skips the action, so a signed-out visitor
            // never reaches this cast.
            int id = (int)Session["UserId"];
            ViewBag.title = "Student";
            ViewBag.Classes = ClassRepository.SClasses(id);
            return View(UserRepository.getUser(id));
        }

        public ActionResult Class(int Id)
        {
            ViewBag.Class = ClassRepository.Class(Id);
            int id = (int)Session["UserId"];
            Session["Class"] = Id;
            ViewBag.Classes = ClassRepository.SClasses(id);
            return View(UserRepository.getUser(id));
        }
    }
}
