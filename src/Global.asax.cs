/*
 * Runs once at application start: registers filters, Web API settings and routes, then makes sure
 * the database exists.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using EadTermProject.Models;

namespace EadTermProject
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            RouteConfig.RegisterRoutes(RouteTable.Routes);

            SystemDataContext db = new SystemDataContext();
            // The database is created only when missing, so a restart keeps existing data.
            if (!db.DatabaseExists())
            {
                db.CreateDatabase();
            }
        }
    }
}
