// Stand-in for AutoMate's plug-in SDK (AutoMate itself can't be had): the named values of one AML
// step, and the base of the binders that load and save them.
using System;
using System.Collections.Generic;
using System.Reflection;
using AutoMate.Core.Exceptions;
using AutoMate.Core.Models;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Common.Modules.AMObject
{
    /// <summary>
    /// The parameters of one AML step, read case-insensitively.
    /// </summary>
    public class AmlParam
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public AmlParam() { }

        public AmlParam(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            foreach (var parameter in parameters)
                values[parameter.Key] = parameter.Value;
        }

        public bool Has(string name)
        {
            return values.ContainsKey(name);
        }

        public string GetString(string name, string defaultValue = null)
        {
            return values.TryGetValue(name, out string value) ? value : defaultValue;
        }

        /// <summary>
        /// True for the AML texts true and yes.
        /// </summary>
        public bool GetBoolean(string name)
        {
            string value = GetString(name, string.Empty);
            return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The enumeration value whose EnumMarkup Parameter is the AML text; the default when there is none.
        /// </summary>
        public T GetEnum<T>(string name, T defaultValue, bool caseSensitive) where T : struct, Enum
        {
            string value = GetString(name);
            foreach (T member in Enum.GetValues<T>())
            {
                if (string.Equals(Markup(member), value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                    return member;
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets a parameter (an enumeration as its EnumMarkup Parameter); a null value removes it.
        /// </summary>
        public void Set(string name, object value)
        {
            if (value == null)
                values.Remove(name);
            else if (value is Enum member)
                values[name] = Markup(member);
            else if (value is bool flag)
                values[name] = flag ? "true" : "false";
            else
                values[name] = value.ToString();
        }

        private static string Markup(Enum member)
        {
            FieldInfo field = member.GetType().GetField(member.ToString());
            return field.GetCustomAttribute<EnumMarkupAttribute>()?.Parameter ?? member.ToString();
        }
    }

    /// <summary>
    /// Holds one step's parameters for its activity: Load reads them from AML, Save writes them back.
    /// </summary>
    public class GenericBinder
    {
        public string SessionName { get; set; }

        public virtual void Load(AmlParam p, IContext context) { }

        public virtual void Save(AmlParam p, IContext context) { }

        /// <summary>
        /// AutoMate's editor listens for this; the stand-in has no editor.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) { }

        /// <summary>
        /// The whole number that a parameter's text holds.
        /// </summary>
        public int GetInt(string parameterName, string value)
        {
            if (!int.TryParse(value, out int number))
                throw new AutoMateException(string.Format("The parameter {0} takes a whole number, not \"{1}\".", parameterName, value));
            return number;
        }

        /// <summary>
        /// AutoMate keeps passwords encrypted in AML; the stand-in keeps them as they are.
        /// </summary>
        protected string LoadPasswordField(AmlParam p, string value, IContext context)
        {
            return value;
        }

        protected void SetPasswordField(AmlParam p, string value, string parameterName, IContext context)
        {
            p.Set(parameterName, value);
        }
    }
}
