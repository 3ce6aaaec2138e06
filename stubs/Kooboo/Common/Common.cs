// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Common): the host's start hooks, area registration base,
// and the JSON result envelope that module actions answer with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Kooboo.CMS.Common
{
    public abstract class AreaRegistrationEx : AreaRegistration
    {
    }

    public interface IHttpApplicationEvents
    {
        void Application_Start(object sender, EventArgs e);
    }

    public class HttpApplicationEvents : IHttpApplicationEvents
    {
        public virtual void Application_Start(object sender, EventArgs e)
        {
        }
    }

    public class FieldError
    {
        public string FieldName { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class JsonResultData
    {
        public JsonResultData()
        {
            Success = true;
            Messages = new List<string>();
            FieldErrors = new List<FieldError>();
        }

        public JsonResultData(ModelStateDictionary modelState) : this()
        {
            ModelState = modelState;
        }

        [ScriptIgnore]
        public ModelStateDictionary ModelState { get; private set; }

        public bool Success { get; set; }
        public List<string> Messages { get; set; }
        public List<FieldError> FieldErrors { get; set; }
        public object Model { get; set; }
        public string RedirectUrl { get; set; }
        public bool ReloadPage { get; set; }

        public void AddModelState(ModelStateDictionary modelState)
        {
            foreach (var item in modelState.Where(it => it.Value.Errors.Any()))
            {
                Success = false;
                foreach (var error in item.Value.Errors)
                    FieldErrors.Add(new FieldError { FieldName = item.Key, ErrorMessage = error.ErrorMessage ?? (error.Exception == null ? "" : error.Exception.Message) });
            }
        }

        public void AddException(Exception e)
        {
            Success = false;
            while (e.InnerException != null && (e is AggregateException || e is System.Reflection.TargetInvocationException)) e = e.InnerException;
            Messages.Add(e.Message);
        }
    }

    public static class JsonResultEntryExtensions
    {
        public static JsonResultData RunWithTry(this JsonResultData data, Action<JsonResultData> runMethod)
        {
            if (data.ModelState == null || data.ModelState.IsValid)
            {
                try { runMethod(data); }
                catch (Exception e) { data.AddException(e); }
            }
            if (data.ModelState != null) data.AddModelState(data.ModelState);
            return data;
        }
    }
}

namespace Kooboo.CMS.Common.Persistence.Non_Relational
{
    /// <summary>A stored object; AsActual() (on each implementation) loads its stored state.</summary>
    public interface IPersistable
    {
    }
}
