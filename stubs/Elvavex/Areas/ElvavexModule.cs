// Stand-in for the Elvavex platform's own admin area "ElvavexModule": the content editor pages
// that the modules' admin pages link and redirect to (create, edit and delete of a folder's
// items), and the progress of a background task. A schema with a registered content wrapper is
// edited through its schema's columns and the wrapper's fields and editor templates, an Order
// through the module's order page, any other schema through a plain form of its columns. HTML is
// taken as written. Reports print through the report page; an item's images are kept through the
// gallery pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Kooboo.CMS.Common;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Models.Binder;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Web.Authorizations;

namespace Elvavex.Areas.ElvavexModule
{
    public class ElvavexModuleAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "ElvavexModule"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute("ElvavexModule_default", "ElvavexModule/{controller}/{action}", null, new[] { typeof(TextContentController).Namespace });
        }
    }

    [Authorization, ValidateInput(false)]
    public class TextContentController : Controller
    {
        internal static TextFolder getFolder(string folderName, string parentName, string parentFolder)
        {
            var folder = new TextFolder(Repository.Current, folderName ?? parentName ?? parentFolder).AsActual();
            if (folder == null) throw new HttpException(404, "Folder not found.");
            return folder;
        }

        /// <summary>The item to edit: a new one when uuid is empty; a wrapper when the schema has one, else the content.</summary>
        internal static object getItem(TextFolder folder, string uuid)
        {
            var content = string.IsNullOrEmpty(uuid) ? new TextContent(folder.Repository.Name, folder.SchemaName, folder.FullName) : SqlTextContentProvider.Get(folder.Repository, folder.SchemaName, uuid);
            if (content == null) throw new HttpException(404, "Item not found.");
            var type = Elvavex.Helpers.RepositoryHelper.GetWrapperType(folder.SchemaName);
            if (type == null) return content;
            var item = (ElvavexContentWrapper)Activator.CreateInstance(type);
            if (string.IsNullOrEmpty(uuid)) item.FolderName = folder.FullName;
            else item.Attach(content);
            return item;
        }

        /// <summary>A new item of the folder, under the parent item.</summary>
        object newItem(TextFolder folder, string parentUUID)
        {
            var item = getItem(folder, null);
            (item is ElvavexContentWrapper ? ((ElvavexContentWrapper)item).Content : (TextContent)item).ParentUUID = parentUUID;
            return item;
        }

        ActionResult edit(TextFolder folder, object item)
        {
            ViewBag.Folder = folder;
            if (folder.SchemaName == "Order" && item is ElvavexContentWrapper)
                return View("~/Views/TextContent/Order.cshtml", item);
            return View("Edit", item);
        }

        /// <summary>Stores the posted fields, then goes back to where the editor came from.</summary>
        ActionResult save(TextFolder folder, object item, string @return)
        {
            try
            {
                var wrapper = item as ElvavexContentWrapper;
                if (wrapper != null)
                {
                    var binding = new ModelBindingContext
                    {
                        ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => item, item.GetType()),
                        ModelState = ModelState,
                        ValueProvider = ValueProvider
                    };
                    new DefaultModelBinder().BindModel(ControllerContext, binding);
                    foreach (var column in Kooboo.CMS.Content.Services.SchemaManager.GetDefinition(folder.SchemaName).Select(c => c.Name).Where(c => !item.GetType().GetProperties().Any(p => p.Name == c) && Request.Unvalidated.Form[c] != null))
                        wrapper.SetValue(column, Request.Unvalidated.Form[column]);
                    if (ModelState.IsValid) wrapper.Save();
                }
                else
                {
                    var content = (TextContent)item;
                    foreach (var column in ContentDatabase.GetColumns(folder.Repository.Name, folder.SchemaName).Except(ContentDatabase.SystemColumns).Where(c => Request.Form[c] != null))
                        content[column] = Request.Form[column];
                    content.Published = Request.Form["Published"] != null && Request.Form["Published"].Split(',').First() == "true";
                    SqlTextContentProvider.Save(content);
                }
            }
            catch (RuleViolationException ex)
            {
                foreach (var issue in ex.Issues) ModelState.AddModelError(issue.PropertyName, issue.ErrorMessage);
            }
            if (!ModelState.IsValid) return edit(folder, item);
            return Redirect(string.IsNullOrEmpty(@return) ? Request.RawUrl : @return);
        }

        public ActionResult Create(string folderName, string parentName, string parentFolder, string parentUUID)
        {
            var folder = getFolder(folderName, parentName, parentFolder);
            return edit(folder, newItem(folder, parentUUID));
        }

        [HttpPost, ActionName("Create")]
        public ActionResult CreatePost(string folderName, string parentName, string parentFolder, string parentUUID, string @return)
        {
            var folder = getFolder(folderName, parentName, parentFolder);
            return save(folder, newItem(folder, parentUUID), @return);
        }

        public ActionResult Edit(string folderName, string parentName, string parentFolder, string uuid)
        {
            var folder = getFolder(folderName, parentName, parentFolder);
            return edit(folder, getItem(folder, uuid));
        }

        [HttpPost, ActionName("Edit")]
        public ActionResult EditPost(string folderName, string parentName, string parentFolder, string uuid, string @return)
        {
            var folder = getFolder(folderName, parentName, parentFolder);
            return save(folder, getItem(folder, uuid), @return);
        }

        /// <summary>Deletes the checked items ("docs") of the folder (folderName, or folder), firing the content events.</summary>
        [HttpPost]
        public ActionResult Delete(string folderName, string parentName, string parentFolder, string folder, string[] docs)
        {
            var data = new Kooboo.CMS.Common.JsonResultData(ModelState);
            data.RunWithTry(result =>
            {
                var textFolder = getFolder(folderName ?? folder, parentName, parentFolder);
                foreach (var uuid in docs ?? new string[0])
                {
                    var item = getItem(textFolder, uuid);
                    if (item is ElvavexContentWrapper) ((ElvavexContentWrapper)item).Delete();
                    else SqlTextContentProvider.Delete((TextContent)item);
                }
                result.ReloadPage = true;
            });
            return Json(data);
        }
    }

    [Authorization]
    public class ReportController : Controller
    {
        /// <summary>
        /// A report (stand-in for the host's report renderer): the rows of the data source
        /// "{reportName}ReportDataSource" for the items, as an HTML table of their labelled fields
        /// (through the fields' grid renderers).
        /// </summary>
        public ActionResult Show(string siteName, string reportName, string uuids)
        {
            var sourceType = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                .FirstOrDefault(t => t.Name == reportName + "ReportDataSource" && typeof(Elvavex.Models.Reports.IReportDataSource).IsAssignableFrom(t));
            if (sourceType == null) return HttpNotFound();
            var source = (Elvavex.Models.Reports.IReportDataSource)Activator.CreateInstance(sourceType);
            var repository = new Repository(new Kooboo.CMS.Sites.Models.Site(siteName).AsActual().Repository);
            var fields = Elvavex.Models.Metadata.FieldDisplayHelper.GetFields(source.ItemType).Where(f => !string.IsNullOrEmpty(f.Value.Name)).ToList();
            var html = new System.Text.StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(reportName) + "</title></head><body><table><tr>");
            foreach (var field in fields) html.Append("<th>").Append(HttpUtility.HtmlEncode(field.Value.Name)).Append("</th>");
            html.Append("</tr>");
            foreach (var item in source.GetItems(repository, (uuids ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                html.Append("<tr>");
                foreach (var field in fields)
                    html.Append("<td>").Append(field.Value.GridRenderType == null ? HttpUtility.HtmlEncode(field.Key.GetValue(item))
                        : ((Elvavex.Models.Metadata.IGridColumnRenderer)Activator.CreateInstance(field.Value.GridRenderType)).RenderValue(((ElvavexContentWrapper)item).Content, field.Key.GetValue(item), field.Key.Name).ToHtmlString()).Append("</td>");
                html.Append("</tr>");
            }
            return Content(html.Append("</table></body></html>").ToString(), "text/html");
        }
    }

    /// <summary>
    /// The gallery of an item (ElvavexModelId, of the request's folder): its GalleryImage contents in
    /// the item's images folder, by ParentUUID. AdminList is the page of the editor's dialog, where
    /// images are uploaded and removed; UpdateList answers the images as JSON; RemoveList deletes
    /// them all. The files are kept with the repository's files, which the site serves.
    /// </summary>
    [Authorization]
    public class GalleryController : Controller
    {
        static ElvavexContentWrapper item(string folderName, string elvavexModelId)
        {
            // the editor's address names the folder as the content editor's does (parentName on the page a copy opens)
            var request = System.Web.HttpContext.Current.Request;
            var wrapper = TextContentController.getItem(TextContentController.getFolder(folderName, request["parentName"], request["parentFolder"]), elvavexModelId) as ElvavexContentWrapper;
            if (wrapper == null || string.IsNullOrEmpty(elvavexModelId)) throw new HttpException(404, "Item not found.");
            return wrapper;
        }

        static string imagesFolder(ElvavexContentWrapper item)
        {
            var property = item.GetType().GetProperty("ImagesFolder");
            return (property == null ? null : property.GetValue(item) as string) ?? item.FolderName + "~Images";
        }

        static List<GalleryImage> images(ElvavexContentWrapper item)
        {
            return Elvavex.Helpers.RepositoryHelper.GetQuery(item.GetRepository(), imagesFolder(item), "GalleryImage").WhereEquals("ParentUUID", item.UUID).CastTo<GalleryImage>().OrderBy(it => it.Sequence).ToList();
        }

        /// <summary>Deletes the image, and its file when no other image (such as the original of a copy's) names it.</summary>
        static void delete(GalleryImage image)
        {
            var file = System.Web.HttpContext.Current.Server.MapPath(image.Image ?? "");
            image.Delete();
            if (System.IO.File.Exists(file) && image.GetRepository().GetQueryForSchema("GalleryImage").WhereEquals("Image", image.Image).Count() == 0) System.IO.File.Delete(file);
        }

        /// <summary>The dialog's page: the images with a remove button each, an upload of files, and the close button.</summary>
        public ActionResult AdminList(string folderName, string elvavexModelId)
        {
            var target = item(folderName, elvavexModelId);
            var html = new System.Text.StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>Galerie</title></head><body><ul>");
            foreach (var image in images(target))
                html.AppendFormat("<li><img src=\"{0}\" height=\"100\" /> {1} <form method=\"post\" style=\"display:inline\"><input type=\"hidden\" name=\"remove\" value=\"{2}\" /><button type=\"submit\">Odebrat</button></form></li>",
                    HttpUtility.HtmlAttributeEncode(image.Image), HttpUtility.HtmlEncode(image.Title), HttpUtility.HtmlAttributeEncode(image.UUID));
            html.Append("</ul><form method=\"post\" enctype=\"multipart/form-data\"><input type=\"file\" name=\"files\" multiple=\"multiple\" accept=\"image/*\" /> <button type=\"submit\">Nahrát</button></form>");
            return Content(html.Append("<button type=\"button\" class=\"close\">Zavřít</button></body></html>").ToString(), "text/html");
        }

        [HttpPost, ActionName("AdminList")]
        public ActionResult AdminListPost(string folderName, string elvavexModelId, string remove)
        {
            var target = item(folderName, elvavexModelId);
            var existing = images(target);
            foreach (var image in existing.Where(it => it.UUID == remove)) delete(image);
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                if (file == null || file.ContentLength == 0) continue;
                var image = new GalleryImage { Title = System.IO.Path.GetFileName(file.FileName), Sequence = existing.Count + i };
                image.FolderName = imagesFolder(target);
                image.ParentUUID = target.UUID;
                image.SetFile("Image", file.InputStream, file.FileName);
                image.Save(target.GetRepository());
            }
            return Redirect(Request.RawUrl);
        }

        /// <summary>The images as the editor shows them.</summary>
        [HttpPost]
        public ActionResult UpdateList(string folderName, string elvavexModelId)
        {
            var data = new Kooboo.CMS.Common.JsonResultData(ModelState);
            data.RunWithTry(result => result.Model = images(item(folderName, elvavexModelId)).Select(it => new { it.UUID, it.Title, it.Image, previewUrl = Elvavex.Helpers.ElvavexViewHelper.GetCachedImageUrl(it.Image ?? "", 250, 250) }).ToList());
            return Json(data);
        }

        [HttpPost]
        public ActionResult RemoveList(string folderName, string elvavexModelId)
        {
            var data = new Kooboo.CMS.Common.JsonResultData(ModelState);
            data.RunWithTry(result =>
            {
                foreach (var image in images(item(folderName, elvavexModelId))) delete(image);
            });
            return Json(data);
        }
    }

    [Authorization]
    public class TaskController : Controller
    {
        /// <summary>A background task's progress and log.</summary>
        public ActionResult Progress(string id)
        {
            var task = TaskProgressModel.Get(id);
            if (task == null) return HttpNotFound();
            return Json(new { task.Title, task.Index, task.Count, task.Finished, task.Log }, JsonRequestBehavior.AllowGet);
        }
    }
}
