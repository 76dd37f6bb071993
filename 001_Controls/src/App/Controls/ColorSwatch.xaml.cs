using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace App.Controls
{
    public sealed class ColorSwatch : UserControl, System.Windows.Markup.IComponentConnector
    {
        internal Canvas SwatchCanvas;
        private bool contentLoaded;

        public ColorSwatch()
        {
            InitializeComponent();
        }

        public event EventHandler ColorChanged;

        public Color SwatchColor
        {
            get
            {
                return ((SolidColorBrush)SwatchCanvas.Background).Color;
            }
            set
            {
                SwatchCanvas.Background = new SolidColorBrush(value);
                ColorChanged?.Invoke(this, new EventArgs());
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            var uri = new Uri(StringTable.Get(-2080725556), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, uri);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                SwatchCanvas = (Canvas)target;
            }
            else
            {
                contentLoaded = true;
            }
        }
    }
}
