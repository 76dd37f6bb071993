// ImagePreview (AppConfig.Values.cs) declares its two pictures with the type name s: that is HitTestImage
// under another name, its abf and abi being HitTestImage's bitmap and LoadImage.
global using s = HitTestImage;
