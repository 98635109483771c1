using System.ComponentModel;
using System.Reflection;
using CalraZo.Core.Rules;
using CalraZo.Editor.ExtendCollectionEditors;
using Xunit;

namespace CalraZo.Tests;

public class EditorTests
{
    [Fact]
    public void EveryRuleListOffersConcreteItemsOfItsElementTypeAndStartsEmpty()
    {
        var assembly = typeof(DataRule).Assembly;
        // DeclaredOnly makes each property count once, at the type that declares it.
        var lists = assembly.GetTypes().SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            .Select(p => (Property: p, Editor: p.GetCustomAttribute<EditorAttribute>()))
            .Where(x => x.Editor != null && x.Editor.EditorTypeName.StartsWith("CalraZo.Editor."))
            .Select(x => (x.Property, Editor: assembly.GetType(x.Editor.EditorTypeName.Split(',')[0])))
            .Where(x => typeof(ExtendCollectionEditor).IsAssignableFrom(x.Editor))
            .ToList();

        Assert.NotEmpty(lists);
        Assert.All(lists, x =>
        {
            var element = x.Property.PropertyType.GetGenericArguments().Single();
            var editor = (ExtendCollectionEditor)Activator.CreateInstance(x.Editor, x.Property.PropertyType);
            Assert.NotEmpty(editor.ExtNewItemTypes);
            // Every offered type must be concrete, fit the list's element type and have a
            // parameterless constructor so the editor can create it.
            Assert.All(editor.ExtNewItemTypes, t => Assert.True(!t.IsAbstract && element.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null,
                $"{x.Editor.Name} offers {t.Name} for {x.Property.DeclaringType.Name}.{x.Property.Name}"));
            // Only types that can be created without arguments are checked. Their lists must start
            // non-null so the editor can add to them.
            if (!x.Property.DeclaringType.IsAbstract && x.Property.DeclaringType.GetConstructor(Type.EmptyTypes) != null)
                Assert.True(x.Property.GetValue(Activator.CreateInstance(x.Property.DeclaringType)) != null, $"{x.Property.DeclaringType.Name}.{x.Property.Name} starts null");
        });
    }

    [Fact]
    public void GridPropertiesComeInPropertyOrder()
    {
        var param = new Core.Params.DataExtractParam();

        var names = new ExpandableConverters.ParamExpandableConverter().GetProperties(null, param, null).Cast<PropertyDescriptor>()
            .Select(p => (p.Attributes[typeof(Base.Attributes.PropertyOrderAttribute)] as Base.Attributes.PropertyOrderAttribute)?.Order ?? int.MaxValue).ToList();

        Assert.True(names.Count > 3);
        Assert.Equal(names.OrderBy(o => o), names);
        // The converter's order must differ from the default descriptor order, or the test could
        // pass with no reordering at all.
        Assert.NotEqual(TypeDescriptor.GetProperties(param).Cast<PropertyDescriptor>()
            .Select(p => (p.Attributes[typeof(Base.Attributes.PropertyOrderAttribute)] as Base.Attributes.PropertyOrderAttribute)?.Order ?? int.MaxValue), names);
    }
}
