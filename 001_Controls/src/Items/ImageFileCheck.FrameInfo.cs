using System;

public sealed partial class ImageFileCheck
{
    /// <summary>
    /// What a GIF frame says about itself: how long it shows, how it is cleared, and its size.
    /// </summary>
    private sealed partial class FrameInfo
    {
        public TimeSpan GetInterval() => interval;
        public void SetInterval(TimeSpan value) => interval = value;
        public DisposalMethod GetDisposalMethod() => disposalMethod;
        public void SetDisposalMethod(DisposalMethod value) => disposalMethod = value;
        public double GetWidth() => width;
        public void SetWidth(double value) => width = value;
        public double GetHeight() => height;
        public void SetHeight(double value) => height = value;
    }
}
