/// <summary>
/// Banner card that renders its thumbnail once initialized and is placed at its requested Left only
/// while feature 3 is enabled.
/// </summary>
public sealed class BannerItem : ThumbnailGenerator
{
    public BannerItem()
    {
        CardType = Card.Banner;
    }

    /// <inheritdoc />
    public override void OnInitialized()
    {
        base.OnInitialized();
        RenderThumbnail();
    }

    /// <inheritdoc />
    public override double Left
    {
        set
        {
            // When the feature is off, the requested value is ignored and Left is set to 100000.
            if (AppConfig.IsFeatureEnabled(3, false))
            {
                base.Left = value;
                return;
            }

            base.Left = 100000.0d;
        }
    }
}
