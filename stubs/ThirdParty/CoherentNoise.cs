// Stand-in for the CoherentNoise library's namespace CoherentNoise.Generation.Geometry, which src only imports.
namespace CoherentNoise.Generation.Geometry
{
    /// <summary>Only makes the imported namespace exist.</summary>
    internal static class NamespacePlaceholder { }
}
