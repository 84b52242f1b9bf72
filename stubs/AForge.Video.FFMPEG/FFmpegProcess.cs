// Stand-in for the outside library AForge.Video.FFMPEG: helpers that start Debian's ffmpeg /
// ffprobe (/usr/bin), which do the encoding and decoding for VideoFileWriter / VideoFileReader.
using System.Diagnostics;

namespace AForge.Video.FFMPEG
{
    internal static class FFmpegProcess
    {
        internal static Process Start(string program, string arguments, bool redirectInput, bool redirectOutput)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardInput = redirectInput;
            psi.RedirectStandardOutput = redirectOutput;
            return Process.Start(psi);
        }

        /// <summary>
        /// One command-line argument in double quotes.
        /// </summary>
        internal static string Quote(string s)
        {
            // The program joins paths with "\" as on Windows; ffmpeg gets no Mono path mapping,
            // so the separator is changed to this platform's one.
            s = s.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return "\"" + s.Replace("\"", "\\\"") + "\"";
        }
    }
}
