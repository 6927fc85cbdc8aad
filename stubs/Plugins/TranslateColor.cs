// Stand-in for the TranslateColor namespace: AnalyzeInitialize.cs imports it but uses nothing
// from it, so this only makes the namespace exist.
namespace TranslateColor
{
    internal static class NamespaceMarker
    {
    }
}
