using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Controls
{
    public sealed class NumericInputBox : UserControl, System.Windows.Markup.IComponentConnector
    {
        public delegate void ValueChangedHandler(double p0);

        private double currentValue;
        private double minimum;
        private double maximum;
        private int decimals;
        private string lastText = string.Empty;
        internal TextBox InputTextBox;
        private bool contentLoaded;

        public NumericInputBox()
        {
            InitializeComponent();
        }

        public event ValueChangedHandler ValueChanged;

        public void SetRange(double min, double max, int decimalPlaces)
        {
            minimum = min;
            maximum = max;
            decimals = decimalPlaces;
        }

        public void CommitText()
        {
            if (InputTextBox.Text != lastText && ValueChanged != null)
            {
                currentValue = DrawingHelpers.ReadDoubleFromTextBox(InputTextBox, minimum, maximum);
                lastText = InputTextBox.Text;
                ValueChanged(currentValue);
            }
        }

        public double ReadValue()
        {
            return currentValue;
        }

        public void ApplyValue(double value)
        {
            if (double.IsNaN(value))
            {
                currentValue = double.NaN;
                InputTextBox.Text = string.Empty;
            }
            else
            {
                currentValue = Math.Round(value, decimals);
                InputTextBox.Text = currentValue.ToString();
            }
            lastText = InputTextBox.Text;
        }

        private void OnInputKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                OnInputLostFocus(null, null);
            AppConfig.IsTextInputActive = true;
        }

        private void OnInputGotFocus(object sender, RoutedEventArgs e)
        {
            AppConfig.IsTextInputActive = true;
        }

        private void OnInputLostFocus(object sender, RoutedEventArgs e)
        {
            AppConfig.IsTextInputActive = false;
            currentValue = DrawingHelpers.ReadDoubleFromTextBox(InputTextBox, minimum, maximum);
            CommitText();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
                return;
            contentLoaded = true;
            var uri = new Uri(StringTable.Get(-2080740621), UriKind.Relative);
            System.Windows.Application.LoadComponent(this, uri);
        }

        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                InputTextBox = (TextBox)target;
                InputTextBox.KeyDown += OnInputKeyDown;
                InputTextBox.LostFocus += OnInputLostFocus;
                InputTextBox.GotFocus += OnInputGotFocus;
            }
            else
            {
                contentLoaded = true;
            }
        }
    }
}
