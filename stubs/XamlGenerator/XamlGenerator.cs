// Stands in for the XAML build step of Xamarin.Forms' package: for each .xaml with an x:Class it generates
// the partial class, with one field per x:Name outside DataTemplates and InitializeComponent(), which loads
// the XAML (embedded here as text) at run time.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

[Generator]
public class XamlGenerator : IIncrementalGenerator
{
    static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

    public void Initialize(IncrementalGeneratorInitializationContext context)
    {
        var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"));
        context.RegisterSourceOutput(files, (output, file) =>
        {
            string text = file.GetText(output.CancellationToken).ToString();
            XElement root = XDocument.Parse(text).Root;
            string cls = (string)root.Attribute(X + "Class");
            if (cls == null)
                return;
            int dot = cls.LastIndexOf('.');
            var named = root.DescendantsAndSelf()
                .Where(e => e.Attribute(X + "Name") != null && !e.Ancestors().Any(a => a.Name.LocalName == "DataTemplate"))
                .ToList();
            var code = new StringBuilder();
            code.Append("namespace ").Append(cls.Substring(0, dot)).Append("\n{\n    partial class ").Append(cls.Substring(dot + 1)).Append("\n    {\n");
            foreach (XElement e in named)
                code.Append("        private ").Append(TypeName(e)).Append(' ').Append((string)e.Attribute(X + "Name")).Append(";\n");
            code.Append("        private void InitializeComponent()\n        {\n");
            code.Append("            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, @\"").Append(text.Replace("\"", "\"\""))
                .Append("\", @\"").Append(Path.GetFileName(file.Path)).Append("\");\n");
            foreach (XElement e in named)
            {
                string name = (string)e.Attribute(X + "Name");
                code.Append("            ").Append(name).Append(" = global::Xamarin.Forms.NameScopeExtensions.FindByName<")
                    .Append(TypeName(e)).Append(">(this, \"").Append(name).Append("\");\n");
            }
            code.Append("        }\n    }\n}\n");
            output.AddSource(cls + ".xaml.g.cs", code.ToString());
        });
    }

    /// <summary>
    /// Any XML namespace other than a clr-namespace or the toolkit's maps to Xamarin.Forms here,
    /// whereas Xamarin.Forms resolves prefixes through the XmlnsDefinition attributes of referenced
    /// assemblies.
    /// </summary>
    static string TypeName(XElement e)
    {
        string ns = e.Name.NamespaceName;
        if (ns.StartsWith("clr-namespace:"))
            ns = ns.Substring("clr-namespace:".Length).Split(';')[0];
        else if (ns == "http://xamarin.com/schemas/2020/toolkit")
            ns = "Xamarin.CommunityToolkit.UI.Views";
        else
            ns = "Xamarin.Forms";
        return "global::" + ns + "." + e.Name.LocalName;
    }
}
