// Stand-in for the outside library AForge.Video.FFMPEG: the codecs the program asks the video
// writer for.
namespace AForge.Video.FFMPEG
{
    public enum VideoCodec
    {
        MPEG4,
        FLV1,
    }
}
