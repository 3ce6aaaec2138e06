<%-- Stand-in for the host's application file: the web application is Kooboo's application class (stubs/Kooboo/Web/MvcApplication.cs). --%>
<%@ Application Language="C#" Inherits="Kooboo.CMS.Web.MvcApplication" %>
