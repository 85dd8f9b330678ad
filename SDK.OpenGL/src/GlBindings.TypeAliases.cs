/*
 * Maps OpenGL scalar type names onto .NET primitives and adds a version constant to the partial
 * bindings class. The aliases apply only within this file's namespace block, so other files of the
 * partial class must declare their own. GLenum maps to a signed Int32, and GLhandleARB maps to
 * IntPtr, whose width follows the running process.
 */
using System;

namespace SDK.OpenGL
{
    #region --- Type aliases ---

    using GLbitfield  = System.UInt32;
    using GLboolean   = System.Boolean;
    using GLbyte      = System.SByte;
    using GLclampd    = System.Double;
    using GLclampf    = System.Single;
    using GLdouble    = System.Double;
    using GLfloat     = System.Single;
    using GLint       = System.Int32;
    using GLshort     = System.Int16;
    using GLsizei     = System.Int32;
    using GLubyte     = System.Byte;
    using GLuint      = System.UInt32;
    using GLushort    = System.UInt16;
    using GLvoid      = System.Object;

    using GLenum      = System.Int32;

    // when marshalling arguments, we must consider that OpenGL
    // could be running either in 32 or 64 bit mode
    using GLhandleARB = System.IntPtr;

    #endregion --- Type aliases ---

    /// <summary>
    /// Contains OpenGL 1.2 wrappers and definitions.
    /// </summary>
    /// <remarks>
    /// Documentation can be found at the OpenGL Reference Pages (www.opengl.org/sdk/docs/man/)
    /// and the official Khronos specs (www.opengl.org/registry/doc/).
    /// </remarks>
    public sealed partial class GlBindings
    {
        #region --- Public Members ---

        #region GL_VERSION_1_3

        /// <summary>
        /// Because this is a public const, its value is copied into any calling assembly at compile
        /// time, so changing it requires those callers to be rebuilt.
        /// </summary>
        public const int GL_VERSION_1_3 = 1;

        #endregion

        #endregion --- Public Members ---
    }
}
