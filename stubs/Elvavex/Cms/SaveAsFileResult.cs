// Stand-in for the Elvavex platform (Elvavex.Cms.Mvc): a view's output saved into a file of the
// site (under the application, so it is served at /{fileName}) and answered as well.
using System.IO;
using System.Text;
using System.Web.Mvc;

namespace Elvavex.Cms.Mvc
{
    public class SaveAsFileResult : ActionResult
    {
        readonly Controller controller;
        readonly string fileName, viewPath;
        readonly object model;

        public SaveAsFileResult(Controller controller, string fileName, string viewPath, object model)
        {
            this.controller = controller;
            this.fileName = fileName;
            this.viewPath = viewPath;
            this.model = model;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var view = ViewEngines.Engines.FindView(context, viewPath, null).View;
            string output;
            using (var writer = new StringWriter())
            {
                controller.ViewData.Model = model;
                view.Render(new ViewContext(context, view, controller.ViewData, controller.TempData, writer), writer);
                output = writer.ToString();
            }
            var path = Elvavex.Services.ServiceFactory.VirtualPathProvider.GetPhysicalPath("~/" + Path.GetFileName(fileName));
            File.WriteAllText(path, output, new UTF8Encoding(false));
            context.HttpContext.Response.Write(output);
        }
    }
}
