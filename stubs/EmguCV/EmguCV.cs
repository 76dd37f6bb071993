// Stand-in for Emgu.CV (the .NET wrapper of OpenCV; no package served here runs its native part on
// these machines). Face detection is done by the native library, so this is a plain stand-in written
// from the project's calls (FaceOverlay.cs; imports in AppConfig.Values.cs and MainWindow.StepRules.cs): a Mat owns
// real unmanaged memory of its size, the image operations leave their target as it is, and the
// classifier finds no faces.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Emgu.CV.CvEnum;

namespace Emgu.CV
{
    /// <summary>An image matrix; a sized one owns rows x cols x channels bytes of unmanaged memory.</summary>
    public class Mat : IDisposable
    {
        public Mat() { }

        public Mat(int rows, int cols, DepthType type, int channels)
        {
            // Only 8-bit depth is used, so one byte per channel.
            DataPointer = Marshal.AllocHGlobal(Math.Max(1, rows * cols * channels));
        }

        ~Mat() => Free();

        public IntPtr DataPointer { get; private set; }

        public void Dispose()
        {
            Free();
            GC.SuppressFinalize(this);
        }

        private void Free()
        {
            if (DataPointer != IntPtr.Zero) Marshal.FreeHGlobal(DataPointer);
            DataPointer = IntPtr.Zero;
        }
    }

    public class CascadeClassifier
    {
        public CascadeClassifier(string fileName) { }

        public Rectangle[] DetectMultiScale(Mat image, double scaleFactor, int minNeighbors) => new Rectangle[0];
    }

    public static class CvInvoke
    {
        public static void Resize(Mat src, Mat dst, Size dsize, double fx, double fy, Inter interpolation) { }

        public static void CvtColor(Mat src, Mat dst, ColorConversion code) { }

        public static void Flip(Mat src, Mat dst, FlipType flipType) { }

        public static Mat Imread(string filename, ImreadModes loadType) => new Mat();
    }
}

namespace Emgu.CV.CvEnum
{
    public enum DepthType { Cv8U = 0 }
    public enum Inter { Linear = 1 }
    public enum ColorConversion { Bgr2Gray = 6 }
    public enum FlipType { Horizontal = 1 }
    public enum ImreadModes { AnyColor = 4 }
}

// Imported by AppConfig.Values.cs and MainWindow.StepRules.cs without using any of their types; these keep the
// namespaces in being.
namespace Emgu.CV.Structure { internal static class NamespaceHolder { } }
namespace Emgu.CV.VideoSurveillance { internal static class NamespaceHolder { } }
namespace Emgu.Util { internal static class NamespaceHolder { } }
