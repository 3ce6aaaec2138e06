using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kooboo.CMS.Account.Models;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Sites.Extension;
using Kooboo.CMS.Content.Models.Binder;
using Kooboo.CMS.Web.Authorizations;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Kooboo.CMS.Sites.Services;
using Kooboo.CMS.Sites.View;
using Kooboo.CMS.Account.Services;
using Kooboo.Globalization;
using Elvavex.Models;
using Elvavex.Models.Contents;
using EvvoLio.Models.Contents;
using Elvavex.Models.Contents.Module;
using Elvavex.SystemOverride;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Sites;
using Elvavex.Controllers;
using Elvavex.Helpers;
using Elvavex.Services;
using EvvoLio.Services;
using EvvoLio.Cms.Config;
using Elvavex.Cms.Config.Modules;
using EvvoLio.Models;
using EvvoLio.Models.ViewModel;
using JsonResultData = Elvavex.SystemOverride.JsonResultData;
#if MVC3
#else
using System.Web.Routing;
#endif

namespace EvvoLio.Controllers
{
    public class ShopAdminController : ElvavexControllerBase
    {
        #region Menu Actions

        public ActionResult Categories(string moduleKey, string search, int page = 1, int pageSize = 50, string sortField = null, string sortDir = null, string parentUUID = null, string viewName = "Categories")
        {
            var model = this.PrepareGridData<TreeModel, TreeConfig>(moduleKey, search, page, pageSize, sortField, sortDir, parentUUID, null);

            return View(viewName, model);
        }

        [HttpPost()]
        public ActionResult CopyCategory(string uuid, string[] docs, string @return)
        {
            JsonResultData data = new JsonResultData(this.ModelState);
            data.RunWithTry(resultData =>
            {
                if (string.IsNullOrEmpty(uuid) && docs != null)
                    uuid = docs.FirstOrDefault();

                var item = EvvoLio.Services.ServiceFactory.CatalogService.CopyCategory(Repository.Current.Name, uuid);

                data.RedirectUrl = Url.Action("Edit", "TextContent", new { area = "ElvavexModule",
                    parentName = item.FolderName,
                    siteName = this.Site.FullName,
                    repositoryName = Repository.Current.Name,
                    uuid = item.UUID,
                    id = item.UserKey,
                    @return = @return });

            });
            return Json(data);

        }
        [HttpPost()]
        public ActionResult CopyProduct(string uuid, string[] docs, string @return)
        {
            JsonResultData data = new JsonResultData(this.ModelState);
            data.RunWithTry(resultData =>
            {
                if (string.IsNullOrEmpty(uuid) && docs != null)
                    uuid = docs.FirstOrDefault();

                var item = EvvoLio.Services.ServiceFactory.CatalogService.CopyProduct(Repository.Current.Name, uuid);

                data.RedirectUrl = Url.Action("Edit", "TextContent", new
                {
                    area = "ElvavexModule",
                    parentName = item.FolderName,
                    siteName = this.Site.FullName,
                    repositoryName = Repository.Current.Name,
                    uuid = item.UUID,
                    id = item.UserKey,
                    @return = @return
                });
            });
            return Json(data);
        }

        public ActionResult Orders(string moduleKey, string search, OrderFilterModel ordersModel, int page = 1, int pageSize = 50, string sortField = "UtcCreationDate", string sortDir="desc", string viewName = "Orders")
        {
            var model = this.PrepareGridData< OrderListModel, EvvoLio.Cms.Config.OrderConfig>(moduleKey, search, page, pageSize, sortField, sortDir, null,
                (query, exp) =>
                {
                    if (!string.IsNullOrEmpty(search))
                    {
                        var patern = " AddressUUID IN ( select addr.UUID from [{0}.Address] addr where CONCAT(Name, ' ', Surname) LIKE '%{1}%' ) "
                            .FormatWith(query.Repository.Name, search.Replace("'", "''"));

                        exp = new OrElseExpression(exp, new WhereClauseExpression(patern));
                    }
                

                    if (exp != null)
                    {
                        query = query.Where(exp);
                    }

                    return query;
                });

            if(ordersModel.DatumOd != null)
            {
                model.ContentQuery = model.ContentQuery.WhereGreaterThanOrEqual("UtcCreationDate", ordersModel.DatumOd);
            }
            if (ordersModel.DatumDo != null)
            {
                model.ContentQuery = model.ContentQuery.WhereLessThanOrEqual("UtcCreationDate", ordersModel.DatumDo);
            }

            if(!string.IsNullOrEmpty(ordersModel.OrderState))
            {
                model.ContentQuery = model.ContentQuery.WhereEquals("OrderState", ordersModel.OrderState);
            }

            ViewBag.FilterModel = ordersModel;


            return View(viewName, model);
        }



        public ActionResult Products(string moduleKey, string search, int page = 1, int pageSize = 50, string sortField = null, string sortDir = null, string viewName = "List")
        {
            var model = this.PrepareGridData<CatalogListModel, Elvavex.Cms.Config.Modules.CatalogConfig>(moduleKey, search, page, pageSize, sortField, sortDir);

            return View(viewName, model);
        }
        public ActionResult Parameters(string moduleKey, string search, int page = 1, int pageSize = 50, string sortField = "Title", string sortDir = "asc", string viewName = "List")
        {
            var model = this.PrepareGridData<ParameterModel, ParameterConfig>(moduleKey, search, page, pageSize, sortField, sortDir);

            return View(viewName, model);
        }

        public ActionResult Manufacturers(string moduleKey, string search, int page = 1, int pageSize = 50, string sortField = null, string sortDir = null, string viewName = "List")
        {
            var model = this.PrepareGridData<ManufacturerListModel, EvvoLio.Cms.Config.ManufacturerConfig>(moduleKey, search, page, pageSize, sortField, sortDir);

            return View(viewName, model);
        }

        #endregion

        public ActionResult Create(string moduleKey, string siteName, string parentFolder, string parentUUID, string @return)
        {
            var site = new Kooboo.CMS.Sites.Models.Site(siteName).AsActual();
            var repository = site.GetRepository();
            var folder = new TextFolder(repository, parentFolder).AsActual();

            return RedirectToAction("Create", "TextContent", new
            {
                area = "ElvavexModule",
                siteName = siteName,
                repositoryName = repository.Name,
                parentFolder = parentFolder,
                parentName = parentFolder,
                parentUUID = parentUUID,
                @return = @return
            });
        }
    }
}
