// SHELL: declarations only, to be replaced by the real code.
namespace NSSoftwareProfile
{
    public static class SoftwareProfile
    {
        public static class Constants { }
    }
}
