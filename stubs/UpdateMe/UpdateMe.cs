// SHELL: declarations only, to be replaced by the real code.
namespace UpdateMe
{
    public static class update { }
}
namespace teboweb
{
    public static class webdata { }
}
