/*
 * MVC controller that returns the default views for the Main and Start pages and passes no model
 * to either.
 */
using MedDeliver.Models;
using System.Web;
using System.Web.Mvc;

namespace MedDeliver.Controllers
{
    public class HomeController : Controller
    {
        private Database1Entities db = new Database1Entities();



        public ActionResult Main()
        {
            return View();
        }
        public ActionResult Start()
        {
            return View();
        }
    }
}
