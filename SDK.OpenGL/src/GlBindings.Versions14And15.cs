/*
 * Declares two nonzero version flags as constants that other code can test.
 */
namespace SDK.OpenGL
{
    public sealed partial class GlBindings
    {
        public const int GL_VERSION_1_4 = 1;
        public const int GL_VERSION_1_5 = 1;
    }
}
