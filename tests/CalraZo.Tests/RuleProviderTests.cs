using CalraZo.Core.Providers;
using CalraZo.Core.Rules;
using Xunit;

namespace CalraZo.Tests;

public class RuleProviderTests
{
    [Fact]
    public void EveryRuleWithAProviderResolvesToAProviderBuiltWithIt()
    {
        // Provider types are found as non-rule, non-abstract types with a constructor taking one
        // DataRule-derived argument. Each concrete rule such a constructor accepts must resolve to
        // a provider type that can be built with that rule.
        var types = typeof(DataRule).Assembly.GetTypes();
        var providerRuleTypes = types.Where(t => !t.IsAbstract && !typeof(DataRule).IsAssignableFrom(t))
            .SelectMany(t => t.GetConstructors()).Select(c => c.GetParameters())
            .Where(p => p.Length == 1 && typeof(DataRule).IsAssignableFrom(p[0].ParameterType))
            .Select(p => p[0].ParameterType).ToList();
        var rules = types.Where(t => typeof(DataRule).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                                     && providerRuleTypes.Any(p => p.IsAssignableFrom(t)))
            .Select(t => (DataRule)Activator.CreateInstance(t)).ToList();

        // Guards against the filter finding nothing, which would let Assert.All pass with no
        // checks.
        Assert.NotEmpty(rules);
        Assert.All(rules, rule =>
        {
            var providerType = RuleMatchHelper.GetRuleProvider(rule);
            Assert.True(providerType != null, rule.GetType().Name + " has no provider");
            Assert.NotNull(Activator.CreateInstance(providerType, rule));
        });
    }
}
