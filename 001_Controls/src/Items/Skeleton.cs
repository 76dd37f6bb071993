public class BaseItem : System.Windows.Controls.Border { }
public class ContentPanel : BaseItem { }
public class ContentPanel2 : BaseItem { }
public class ImageSlot : BaseItem { }
public class EditorItem : BaseItem { }
public class ScaleItem : BaseItem { }
public class SliderItem : BaseItem { }
public class DesignSurface : BaseItem { }
public class ButtonItem : BaseItem { }
public class TextBlock2 : ContentPanel { }
public class Deck : System.Windows.Controls.Canvas { }
public class TextArea : System.Windows.Controls.TextBlock { }
public class IndicatorDot { }
