// SHELL: declarations only, to be replaced by the real code.
namespace NSWebAPIAccess
{
    public class MyWebAPIAccess { }
}
