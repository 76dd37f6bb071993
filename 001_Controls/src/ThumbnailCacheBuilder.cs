using System.IO;
using System.Drawing.Imaging;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public sealed class ThumbnailCacheBuilder : ThumbnailGenerator
{
    public ThumbnailCacheBuilder()
    {
        this.CardType = Card.Grayscale;
    }

    public override void RenderThumbnail()
    {
        string ofp = AppConfig.CurrDir + Conversions.ToString("\\PrintImages");
        string baseName = AppConfig.imgName;
        if (!AppConfig.PrintFrame & File.Exists(AppConfig.imgFile))
        {
            baseName = AppConfig.imgPath;
            // Index 0 names the shared 360x360 copy; per-layout previews use "_" and their layout index,
            // so reruns find existing files instead of rebuilding them.
            ofp = baseName + AppConfig.MakeTransPicName(Conversions.ToString("PRINT_PHOTO"), 1) + 0 + Path.GetExtension(AppConfig.imgFile);
			
			if (!File.Exists(ofp)) AppConfig.MakeRszFile(AppConfig.imgFile, ofp,360,360,null, true, 100L, false);
        }
		
		// Clearing first makes the list hold only the paths gathered by this run, whatever the
		// earlier runs added.
		ThumbnailPaths.Clear() ;
        for (int PrnFrm = 0; PrnFrm < AppConfig.PrnFrmName.Length; PrnFrm++)
        {
            // Only layouts whose item at index 1 in PrnFrmName equals "OUTRO" get a preview file
            // and a list entry.
            if (AppConfig.GetItemString(AppConfig.PrnFrmName, PrnFrm, 1) == Conversions.ToString("OUTRO"))
            {
                // For PrnFrm 2 the name ends in "_2". The extension comes from ofp, which is empty
                // when ofp stayed the PrintImages folder path.
                string ouptPrintImgFile = baseName + AppConfig.MakeTransPicName(Conversions.ToString("PRINT_PHOTO"), 1) + "_" + PrnFrm + Path.GetExtension(ofp) ;
                if (!File.Exists(ouptPrintImgFile))
{
                // The filter reads ofp, so it uses the resized copy only when the branch above
                // ran.
                ImageFilters.ProcessImageFile(ofp, ouptPrintImgFile, PrnFrm);
                }
                ThumbnailPaths.Add(ouptPrintImgFile);
            }
        }
        // The base call runs after ThumbnailPaths is filled.
        base.RenderThumbnail();
    }
}
