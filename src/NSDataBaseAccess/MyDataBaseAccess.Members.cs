// SHELL: declarations only, to be replaced by the real code.
namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
    }
}
