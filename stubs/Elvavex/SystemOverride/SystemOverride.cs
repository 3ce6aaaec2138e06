// Stand-in for the Elvavex platform (Elvavex.SystemOverride): the platform's JSON result, content
// event subscriptions, and the shared label resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;

namespace Elvavex.SystemOverride
{
    public class JsonResultData : Kooboo.CMS.Common.JsonResultData
    {
        public JsonResultData(ModelStateDictionary modelState) : base(modelState) { }

        public void AddMessage(string message)
        {
            Messages.Add(message);
        }

        public JsonResultData RunWithTry(Action<JsonResultData> runMethod)
        {
            Kooboo.CMS.Common.JsonResultEntryExtensions.RunWithTry(this, data => runMethod(this));
            return this;
        }
    }

    public class ContentEventEventArgs : EventArgs
    {
        public ContentEventEventArgs(ContentAction action, TextContent content)
        {
            Action = action;
            Content = content;
        }
        public ContentAction Action { get; private set; }
        public TextContent Content { get; private set; }
    }

    /// <summary>Calls handlers registered for a schema when its content items are changed.</summary>
    public static class ContentEventsSubscriber
    {
        static readonly List<Tuple<string, ContentAction, Action<ContentEventEventArgs>>> handlers = new List<Tuple<string, ContentAction, Action<ContentEventEventArgs>>>();

        static ContentEventsSubscriber()
        {
            SqlTextContentProvider.ContentEvent += (action, content) =>
            {
                List<Tuple<string, ContentAction, Action<ContentEventEventArgs>>> matching;
                lock (handlers) matching = handlers.Where(h => (h.Item2 & action) != 0 && string.Equals(h.Item1, content.SchemaName, StringComparison.OrdinalIgnoreCase)).ToList();
                foreach (var h in matching) h.Item3(new ContentEventEventArgs(action, content));
            };
        }

        public static void RegisterEvent(string schemaName, ContentAction action, Action<ContentEventEventArgs> handler)
        {
            lock (handlers)
            {
                if (!handlers.Any(h => h.Item1 == schemaName && h.Item2 == action && h.Item3 == handler))
                    handlers.Add(Tuple.Create(schemaName, action, handler));
            }
        }
    }
}

namespace Elvavex.SystemOverride.Globalization
{
    /// <summary>Label resources; this host shows labels as written, so the folders are only recorded.</summary>
    public static class ElvavexElementRepository
    {
        static readonly List<string> sharedResources = new List<string>();

        public static void AddSharedResource(string physicalPath)
        {
            lock (sharedResources)
                if (!sharedResources.Contains(physicalPath)) sharedResources.Add(physicalPath);
        }
    }
}
