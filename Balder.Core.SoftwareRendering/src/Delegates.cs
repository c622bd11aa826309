/*
 * Declares five parameterless, void-returning delegate types that serve as signatures for frame
 * buffer callbacks.
 */
namespace Balder.Core.SoftwareRendering
{
    public delegate void FrameBufferShow();
    public delegate void FrameBufferSwapped();
    public delegate void FrameBufferRender();
    public delegate void FrameBufferUpdated();
    public delegate void FrameBufferClear();
}
