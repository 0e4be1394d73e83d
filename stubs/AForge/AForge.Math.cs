// SHELL: declarations only, to be replaced by the real code.
namespace AForge.Math
{
    public struct Complex { }
    public static class FourierTransform
    {
        public enum Direction { Forward = 1, Backward = -1 }
    }
}
