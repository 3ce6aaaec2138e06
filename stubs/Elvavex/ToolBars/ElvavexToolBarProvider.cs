// Stand-in for the Elvavex platform (Elvavex.ToolBars): an admin toolbar of buttons for one
// area, controller and action.
using System.Collections.Generic;
using System.Web.Routing;
using Kooboo.CMS.Sites.Extension.UI;
using Kooboo.CMS.Sites.Extension.UI.TopToolbar;

namespace Elvavex.ToolBars
{
    public abstract class ElvavexToolBarProvider : IToolbarProvider
    {
        readonly List<ToolbarButton> buttons = new List<ToolbarButton>();
        readonly MvcRoute[] applyTo;

        protected ElvavexToolBarProvider(string area, string controller, string action)
        {
            applyTo = new[] { new MvcRoute { Area = area, Controller = controller, Action = action } };
        }

        public MvcRoute[] ApplyTo { get { return applyTo; } }

        protected ToolbarButton addButton(MvcRoute route, string text, IDictionary<string, object> htmlAttributes, string toolTip)
        {
            var button = new ToolbarButton { CommandTarget = route, CommandText = text, HtmlAttributes = htmlAttributes, ToolTip = toolTip };
            buttons.Add(button);
            return button;
        }

        public IEnumerable<ToolbarGroup> GetGroups(RequestContext requestContext)
        {
            yield return new ToolbarGroup { GroupName = GetType().Name, DisplayText = "" };
        }

        public IEnumerable<ToolbarButton> GetButtons(RequestContext requestContext)
        {
            return buttons;
        }
    }
}

namespace Elvavex.Helpers
{
    public enum IconImagePredefined
    {
        Duplicate,
        Document,
        Print
    }
}
