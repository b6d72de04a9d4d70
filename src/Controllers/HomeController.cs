/*
 * Public pages plus sign-in, sign-up and sign-out. Login finds a user by email and password
 * through SystemDataContext, stores Role and UserId in the session and redirects to that role's
 * controller, whose guard reads Role. Save inserts a new user and stores an uploaded profile image
 * under the new user's id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EadTermProject.Models;

namespace EadTermProject.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.title = "Home";

            return View();
        }

        public ActionResult AboutUs()
        {
            ViewBag.title = "AboutUs";
            return View();
        }

        public ActionResult ContactUs()
        {
            ViewBag.title = "ContactUs";
            return View();
        }

        public ActionResult SignIn()
        {
            ViewBag.title = "SignIn";
            return View();
        }

        public ActionResult NotValid()
        {
            // TempData survives the redirect, so the SignIn view can show this message once.
            TempData["Message"] = "Invalid Email or Password";
            return RedirectToAction("SignIn","Home");
        }

        public ActionResult Login(string Email, string Password)
        {
            SystemDataContext myDb = new SystemDataContext();
            User obj;
            try
            {
                 // First throws InvalidOperationException when no row matches, and the catch below
                 // turns that into "no user".
                 obj = myDb.Users.First(a => a.Email == Email && a.Password == Password);
            }
            catch (InvalidOperationException)
            {
                obj = null;
            }

            // Only users whose Status is "Active" get a session. No match, any other status or an
            // unknown role ends at the redirect to NotValid.
            if (obj != null && obj.Status == "Active")
            {
                Session["Role"] = obj.Role;
                if(obj.Role== "Student")
                {
                    Session["UserId"] = obj.Id;
                    return RedirectToAction("Index", "Student");
                }
                else if (obj.Role == "Teacher")
                {
                    Session["UserId"] = obj.Id;
                    return RedirectToAction("Index", "Teacher");
                }
                else if (obj.Role == "Admin")
                {
                    Session["UserId"] = obj.Id;
                    return RedirectToAction("Index", "Admin");
                }
            }
            // MVC matches action names without regard to case, so "notvalid" reaches NotValid.
            return RedirectToAction("notvalid");
        }

        public ActionResult SignUp()
        {
            ViewBag.title = "SignUp";
            return View();
        }

        public ActionResult LogOut()
        {
            // With Role set to null, the Student and Admin guards fail, so later visits there
            // redirect to sign-in.
            Session["UserId"] = 0;
            Session["Role"] = null;
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Save(User obj)
        {
            SystemDataContext myDb = new SystemDataContext();
            // New accounts are stored as "Block", so Login refuses them until their status becomes
            // "Active".
            obj.Status = "Block";
            myDb.Users.InsertOnSubmit(obj);
            myDb.SubmitChanges();

            try
            {
                // Reads the row back by email and password to get the Id set on insert; when
                // several rows match, First takes one of them.
                obj = myDb.Users.First(a => a.Email == obj.Email && a.Password == obj.Password);
            }
            catch
            {
                obj = null;
            }

            if (obj != null)
            {

                if (Request.Files.Count > 0)
                {
                    var file = Request.Files[0];

                    // The file has no extension; for example, id 7 is saved as
                    // ~/Images/Profile/ProfileImg_7.
                    file.SaveAs(Server.MapPath("~/Images/Profile/" + "ProfileImg_" + obj.Id));
                }
                if (obj.Role == "Student" && obj.Status == "Active")
                {
                    Session["UserId"] = obj.Id;
                    return RedirectToAction("Index", "Student");
                }
                else if (obj.Role == "Teacher" && obj.Status == "Active")
                {
                    return RedirectToAction("Index", "Teacher");
                }
                else if (obj.Role == "Admin" && obj.Status=="Active")
                {
                    ViewBag.o = obj;
                    return RedirectToAction("Index", "Admin");
                }
                else if(obj.Status == "Block")
                {
                    // A newly blocked account is shown the Save view.
                    return View();
                }
            }
            ViewData["msg"]= "No User Added";
            return RedirectToAction("Index", "Admin");
        }
    }
}
