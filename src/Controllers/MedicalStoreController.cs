using System.Web;
using System.Web.Mvc;

namespace MedDeliver.Controllers
{
    /// <summary>
    /// MVC pages for the medical-store role; each action renders the view named after it.
    /// </summary>
    public class MedicalStoreController : Controller
    {
        public ActionResult UserStore()
        {
            return View();
        }
        public ActionResult Emergancy()
        {
            return View();
        }
        public ActionResult MedicalProfile()
        {
            return View();
        }
        public ActionResult MedicalInvoice()
        {
            return View();
        }
        
    }
}
