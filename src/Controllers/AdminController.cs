/*
 * Admin pages that list every user and change one user's status. The override of OnActionExecuting
 * runs before each action and sends any session whose role is not "Admin" to the sign-in page.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EadTermProject.Models;

namespace EadTermProject.Controllers
{
    public class AdminController : Controller
    {
        // Only a signed-in Admin reaches these pages; anyone else goes to sign in.
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if ((string)Session["Role"] != "Admin") filterContext.Result = RedirectToAction("SignIn", "Home");
        }

        // GET: Admin
        public ActionResult Index()
        {
            // Login stores an int UserId in the session, and the role guard has already passed by
            // this point, so the cast has a value to read.
            int id = (int)Session["UserId"];
            ViewBag.Users = UserRepository.getAll();
            return View(UserRepository.getUser(id));
        }



        public ActionResult ChangeStatus(int Id)
        {
            UserRepository.ChangeStatus(Id);
            return RedirectToAction("Index","Admin");
        }
    }
}
