// Stand-in for the LowPolyWater asset's namespace, which src only imports.
namespace LowPolyWater
{
    /// <summary>Only makes the imported namespace exist.</summary>
    internal static class NamespacePlaceholder { }
}
