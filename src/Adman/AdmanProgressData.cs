/*
 * Declares the callback that reports playback progress as a position and a length.
 */
namespace Adman
{
    public delegate void ChangeProgressDelegate(float position, float length);
}
