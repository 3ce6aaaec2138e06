/*
 * Exposes the injected CourseService's currency rate operations as HTTP GET endpoints that answer
 * with plain text.
 */
using EvvoLio.Services;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Sites.Models;
using System.Web;
using System.Web.Mvc;

namespace EvvoLio.Controllers
{
    public class CourseController : Controller
    {
        CourseService courseService;
        public CourseController(CourseService _courseService)
        {
            this.courseService = _courseService;
        }
        [HttpGet]
        public ActionResult GetCourse( string fromCurrency, string toCurrency)
        {

            // Whatever GetCourseFromCNB returns is sent back as its ToString text.
            return Content( courseService.GetCourseFromCNB( fromCurrency, toCurrency).ToString());
        }

        [HttpGet]
        public ActionResult UpdateCourses( string siteName, string baseCurrency = "CZK")
        {
            // baseCurrency defaults to "CZK" when the request omits it, and the reply is always
            // the fixed text "Updated.".
            courseService.UpdateCourses(siteName, baseCurrency);
            return Content("Updated.");
        }
    }
}
