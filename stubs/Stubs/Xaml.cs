// Stands in for Xamarin.Forms' XAML loader: builds the page that a .xaml file describes at run time, as far as
// this project's XAML goes. An unknown element or handler, or a binding on an unknown property, throws with
// the file and element named; an attribute for which the stand-in has no property only styles a view and is dropped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }

    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml, string file)
        {
            new XamlLoader(view, file).Load(XDocument.Parse(xaml).Root);
            return view;
        }
    }

    class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string Forms = "http://xamarin.com/schemas/2014/forms";
        const string Toolkit = "http://xamarin.com/schemas/2020/toolkit";
        readonly object root;
        readonly string file;
        readonly List<ResourceDictionary> resources = new List<ResourceDictionary>();

        public XamlLoader(object root, string file)
        {
            this.root = root;
            this.file = file;
        }

        public void Load(XElement element)
        {
            var scope = new NameScope();
            if (root is BindableObject bindable)
                NameScope.SetNameScope(bindable, scope);
            Fill(root, element, scope);
        }

        Exception Error(XElement element, string what) => new XamlParseException(file + ": <" + element.Name.LocalName + ">: " + what);

        object Create(XElement element, INameScope scope)
        {
            if (element.Name.LocalName == "DataTemplate")
            {
                XElement content = element.Elements().Single();
                return new DataTemplate(() =>
                {
                    var templateScope = new NameScope();
                    object view = Create(content, templateScope);
                    NameScope.SetNameScope((BindableObject)view, templateScope);
                    return view;
                });
            }
            Type type = ResolveType(element.Name, element);
            if (!element.HasElements && element.Value.Trim() != "")
                return FromString(element.Value.Trim(), type, null, element);
            object created = Activator.CreateInstance(type);
            if (created is ResourceDictionary dictionary)
                resources.Add(dictionary);
            Fill(created, element, scope);
            return created;
        }

        void Fill(object target, XElement element, INameScope scope)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                    continue;
                if (attribute.Name == X + "Name")
                    scope.RegisterName(attribute.Value, target);
                else if (attribute.Name.Namespace != X)
                    SetAttribute(target, attribute, element);
            }
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Split('.')[1]);
                    // A property element for a property the type lacks is skipped here, whereas
                    // Xamarin.Forms stops loading with a XamlParseException.
                    if (property == null)
                        continue;
                    foreach (XElement value in child.Elements())
                        AddTo(target, property, Create(value, scope), value);
                }
                else
                {
                    var content = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
                    object value = Create(child, scope);
                    if (content != null)
                        AddTo(target, target.GetType().GetProperty(content.Name), value, child);
                    else if (target is IDictionary || target is IList)
                        AddTo(target, null, value, child);
                    else
                        throw Error(element, "has no content property for <" + child.Name.LocalName + ">");
                }
            }
        }

        void AddTo(object target, PropertyInfo property, object value, XElement element)
        {
            object current = property == null ? target : property.GetValue(target);
            if (property != null && property.PropertyType.IsInstanceOfType(value) && property.CanWrite)
                property.SetValue(target, value);
            else if (current is IDictionary dictionary)
                dictionary.Add((string)element.Attribute(X + "Key") ?? ((Style)value).TargetType.FullName, value);
            else if (current is IList list)
                list.Add(value);
            else
                throw Error(element, "can't be set on " + target.GetType().Name);
        }

        void SetAttribute(object target, XAttribute attribute, XElement element)
        {
            string name = attribute.Name.LocalName;
            string value = attribute.Value;
            if (name.Contains('.'))
            {
                string[] parts = name.Split('.');
                Type owner = FindType(attribute.Name.Namespace == XNamespace.None ? Forms : attribute.Name.NamespaceName, parts[0]);
                MethodInfo setter = owner?.GetMethod("Set" + parts[1]);
                if (setter != null)
                    setter.Invoke(null, new[] { target, FromString(value, setter.GetParameters()[1].ParameterType, null, element) });
                return;
            }
            EventInfo handlerEvent = target.GetType().GetEvent(name);
            if (handlerEvent != null)
            {
                MethodInfo handler = root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? throw Error(element, "no handler " + value + " in " + root.GetType().Name);
                handlerEvent.AddEventHandler(target, Delegate.CreateDelegate(handlerEvent.EventHandlerType, root, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (value.StartsWith("{"))
            {
                object markup = Markup(value, element);
                if (markup is Binding binding && (property == null || !typeof(BindingBase).IsAssignableFrom(property.PropertyType)))
                {
                    if (property == null)
                        throw Error(element, "binds " + name + ", which " + target.GetType().Name + " does not have");
                    ((BindableObject)target).SetBinding(new BindableProperty(name), binding);
                }
                else if (property != null)
                    property.SetValue(target, markup);
            }
            else if (property != null)
                property.SetValue(target, FromString(value, property.PropertyType, property, element));
        }

        object Markup(string text, XElement element)
        {
            string body = text.Trim('{', '}').Trim();
            int space = body.IndexOf(' ');
            string kind = space < 0 ? body : body.Substring(0, space);
            string arguments = space < 0 ? "" : body.Substring(space + 1).Trim();
            // Only Binding, StaticResource and DataTemplate are understood; other markup
            // extensions such as DynamicResource or x:Static throw here, where Xamarin.Forms
            // supports them.
            switch (kind)
            {
                case "Binding":
                    var binding = new Binding();
                    foreach (string argument in SplitArguments(arguments))
                    {
                        int equals = argument.IndexOf('=');
                        if (equals < 0)
                            binding.Path = argument;
                        else if (argument.Substring(0, equals).Trim() == "StringFormat")
                            binding.StringFormat = argument.Substring(equals + 1).Trim().Trim('\'');
                        else
                            binding.Path = argument.Substring(equals + 1).Trim();
                    }
                    return binding;
                case "StaticResource":
                    // Looks through every dictionary built so far in this file, newest first, then
                    // the application's, rather than up the element's parent chain as
                    // Xamarin.Forms does.
                    foreach (ResourceDictionary dictionary in resources.AsEnumerable().Reverse().Append(Application.Current?.Resources))
                        if (dictionary != null && dictionary.TryGetValue(arguments, out object found))
                            return found;
                    throw Error(element, "no resource " + arguments);
                case "DataTemplate":
                    return new DataTemplate(ResolveType(TypeName(arguments, element), element));
                default:
                    throw Error(element, "unknown markup " + kind);
            }
        }

        static IEnumerable<string> SplitArguments(string arguments)
        {
            bool quoted = false;
            int start = 0;
            for (int i = 0; i <= arguments.Length; i++)
            {
                if (i < arguments.Length && arguments[i] == '\'')
                    quoted = !quoted;
                if (i == arguments.Length || (arguments[i] == ',' && !quoted))
                {
                    if (i > start)
                        yield return arguments.Substring(start, i - start).Trim();
                    start = i + 1;
                }
            }
        }

        static XName TypeName(string prefixed, XElement element)
        {
            string[] parts = prefixed.Split(':');
            return parts.Length == 1 ? XName.Get(parts[0], Forms) : XName.Get(parts[1], element.GetNamespaceOfPrefix(parts[0]).NamespaceName);
        }

        Type ResolveType(XName name, XElement element)
        {
            return FindType(name.NamespaceName, name.LocalName) ?? throw Error(element, "unknown element " + name.LocalName);
        }

        Type FindType(string xmlns, string name)
        {
            // Types are looked up only in the root object's assembly and this one, and the
            // assembly= part of a clr-namespace is dropped; Xamarin.Forms resolves an xmlns
            // through XmlnsDefinition attributes and the named assembly.
            string[] namespaces = xmlns == Forms ? new[] { "Xamarin.Forms" }
                : xmlns == Toolkit ? new[] { "Xamarin.CommunityToolkit.UI.Views", "Xamarin.CommunityToolkit.Effects" }
                : new[] { xmlns.Replace("clr-namespace:", "").Split(';')[0] };
            return namespaces.Select(ns => root.GetType().Assembly.GetType(ns + "." + name) ?? typeof(XamlLoader).Assembly.GetType(ns + "." + name))
                .FirstOrDefault(t => t != null);
        }

        object FromString(string value, Type type, PropertyInfo property, XElement element)
        {
            if (type == typeof(Type))
                return ResolveType(TypeName(value, element), element);
            return ConvertValue(value, type, property);
        }

        internal static object ConvertValue(object value, PropertyInfo property) => ConvertValue(value, property.PropertyType, property);

        static object ConvertValue(object value, Type type, PropertyInfo property)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            var converter = property?.GetCustomAttribute<TypeConverterAttribute>() ?? type.GetCustomAttribute<TypeConverterAttribute>();
            if (converter != null)
                return ((TypeConverter)Activator.CreateInstance(converter.ConverterType)).ConvertFromInvariantString((string)value);
            MethodInfo implicitFromString = type.GetMethod("op_Implicit", new[] { typeof(string) });
            if (implicitFromString != null)
                return implicitFromString.Invoke(null, new[] { value.ToString() });
            if (type.IsEnum)
                return Enum.Parse(type, (string)value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
