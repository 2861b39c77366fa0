/*
 * Sets the web application up at start: it creates the database schema if it is missing, then maps
 * api/{controller}/{id} to Web API controllers and other paths to MVC pages, defaulting to
 * Home/Start.
 */
using MedDeliver.Models;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace MedDeliver
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // The context is disposed at once because it is needed only for the schema check.
            using (Database1Entities entities = new Database1Entities())
            {
                entities.Database.EnsureCreated();
            }
            // Adding this route before the MVC route lets api/ paths reach Web API controllers
            // rather than an MVC controller named api.
            GlobalConfiguration.Configure(config => config.Routes.MapHttpRoute(
                "DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional }));
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Start", id = UrlParameter.Optional });
        }
    }
}
