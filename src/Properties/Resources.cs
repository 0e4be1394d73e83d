// SHELL: declarations only, to be replaced by the real code.
namespace BrimeDex.Properties
{
    internal class Resources { }
}
