// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): the metadata attributes of
// actions, activities and enumerations.
using System;
using AutoMate.Core.Models;

namespace AutoMate.Utilities.UI.Attributes
{
    /// <summary>
    /// How AutoMate shows an action: its resources, help topic, licence and category.
    /// The licence id is metadata only: this stand-in has no licensing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionMetadataAttribute : Attribute
    {
        public string TitleResource { get; set; }
        public string DescriptionResource { get; set; }
        public string KeywordsResource { get; set; }
        public int HelpId { get; set; }
        public string LicenseId { get; set; }
        public ActionCategory Category { get; set; }
        public Type ResourceClass { get; set; }
    }

    /// <summary>
    /// How AutoMate shows an activity of an action.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityMetadataAttribute : Attribute
    {
        public string LabelResource { get; set; }
        public string TitleResource { get; set; }
        public string KeywordsResource { get; set; }
        public string CategoryResource { get; set; }
        public int HelpId { get; set; }
        public Type ResourceClass { get; set; }
        public bool CreatesSession { get; set; }
    }

    /// <summary>
    /// The AML text (Parameter) and the label of an enumeration value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string LabelResource { get; set; }
        public string Parameter { get; set; }
    }
}
