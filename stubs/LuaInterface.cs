// Stand-in for the LuaInterface library: src/ only names its namespace, and uses nothing in it.
namespace LuaInterface
{
    static class Empty { }
}
