// SHELL: declarations only, to be replaced by the real code.
namespace BrimeDex
{
    public static class Analysis { }
}
