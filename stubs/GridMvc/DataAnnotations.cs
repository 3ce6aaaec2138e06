// Stand-in for Grid.Mvc (GridMvc.DataAnnotations): the column attributes that the content classes carry.
using System;

namespace GridMvc.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property)]
    public class GridColumnAttribute : Attribute
    {
        public string Title { get; set; }
        public bool FilterEnabled { get; set; }
        public string FilterWidgetType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GridHiddenColumnAttribute : Attribute
    {
    }
}
