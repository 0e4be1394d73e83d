// SHELL: declarations only, to be replaced by the real code.
namespace statistic
{
    public class statistics { }
}
