namespace VidGrabNoForm
{
    /// <summary>
    /// Information about the multipurpose encoder instance that raised a notification.
    /// </summary>
    public struct TMultipurposeEncoderInstance
    {
        /// <summary>
        /// The 0 based index of the encoder instance.
        /// </summary>
        public int index;
    }

    // The camera settings that AppConfig.ApplyCameraSettings names under this namespace; the same
    // values as VidGrab.TCameraControl and VidGrab.TVideoQuality, which the form-based grabber takes.
    public enum TCameraControl { cc_Exposure }
    public enum TVideoQuality { vq_Brightness, vq_Contrast, vq_Hue, vq_Saturation, vq_WhiteBalance, vq_Gain }
}
