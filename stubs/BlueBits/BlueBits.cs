// Stand-in for the BlueBits library: src only has a `using` of its namespace.
namespace BlueBits
{
    internal static class Placeholder { }
}
