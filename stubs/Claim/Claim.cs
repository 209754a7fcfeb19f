// Stand-in for the Claim plug-in's namespace: HeaderMenuListener imports it and uses nothing from
// it, so one empty type lets the import compile.
namespace Claim
{
    public static class ClaimPlugin { }
}
