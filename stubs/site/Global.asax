<%@ Application Language="C#" Inherits="Kooboo.CMS.Web.MvcApplication" %>
