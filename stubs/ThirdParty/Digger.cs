// Stand-in for the Digger asset's namespace Digger.Modules.Core.Sources, which src only imports.
namespace Digger.Modules.Core.Sources
{
    /// <summary>Only makes the imported namespace exist.</summary>
    internal static class NamespacePlaceholder { }
}
