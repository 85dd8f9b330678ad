/*
 * Exposes a single compile-time constant stating graphics API version support.
 */
namespace SDK.OpenGL {
    public sealed partial class GlBindings {
        /// <summary>
        /// Value 1 flags version 1.2 as supported.
        /// </summary>
        public const int GL_VERSION_1_2 = 1;
    }
}
