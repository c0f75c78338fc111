// Stand-in for the GREE flavour of the HSP SDK's namespace GREE.Network.HSP (not in the tree):
// AmigoExample.cs names it in a using directive and uses no type from it.
namespace GREE.Network.HSP
{
}
