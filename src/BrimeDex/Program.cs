// SHELL: declarations only, to be replaced by the real code.
namespace BrimeDex
{
    static class Program
    {
        static void Main() { }
    }
}
