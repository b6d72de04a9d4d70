using System;
using System.Web;
using System.Web.Mvc;
using EadTermProject.Models;

namespace EadTermProject.Controllers
{
    public class AdminController : Controller
    {
        // GET: Admin
        public ActionResult Index()
        {
            int id = (int)Session["i"];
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
