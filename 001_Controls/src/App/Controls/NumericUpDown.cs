/*
 * A numeric spin box that keeps a double value next to its text box and raises ValueChanged when
 * the text differs from the last committed text. The spin buttons step, clamp and round the value.
 * They report it as changing on click and as final on mouse release. Typed text is committed on
 * Enter or on focus loss.
 */
namespace App.Controls
{
	public sealed partial class NumericUpDown : System.Windows.Controls.UserControl
	{
		public delegate void ValueChangedHandler(NumericUpDown sender, double value, bool isChanging);

		/// <summary>
		/// Text last reported as final. CommitValue compares against it, so repeated values or
		/// values set in code raise no event.
		/// </summary>
		private string lastCommittedText = string.Empty;

		private double currentValue;

		private double minimum;

		private double maximum;

		private double step;

		private int decimals;

		public event NumericUpDown.ValueChangedHandler ValueChanged;

		public NumericUpDown()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// An isChanging call leaves lastCommittedText as it was, so the final call after it still
		/// fires. Stepping 5 to 6 raises (6, true) on click and then (6, false) on mouse release.
		/// </summary>
		public void CommitValue(bool isChanging)
		{
			if (this.valueTextBox.Text != this.lastCommittedText && this.ValueChanged != null)
			{
				this.currentValue = DrawingHelpers.ReadDoubleFromTextBox(this.valueTextBox, this.minimum, this.maximum);
				this.ValueChanged(this, this.currentValue, isChanging);
				if (!isChanging)
				{
					this.lastCommittedText = this.valueTextBox.Text;
				}
			}
		}

		public double GetValue()
		{
			return this.currentValue;
		}

		public void SetValue(double value)
		{
			if (System.Double.IsNaN(value))
			{
				this.currentValue = System.Double.NaN;
				this.valueTextBox.Text = string.Empty;
			}
			else
			{
				this.currentValue = System.Math.Round(value, this.decimals);
				this.valueTextBox.Text = this.currentValue.ToString();
			}
			// Recording the new text stops a later commit from reporting a value that was set in
			// code.
			this.lastCommittedText = this.valueTextBox.Text;
		}

		/// <summary>
		/// Until this runs, all four fields are zero, so SetValue rounds to whole numbers.
		/// </summary>
		public void SetRange(double minimum, double maximum, double step, int decimals)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			this.step = step;
			this.decimals = decimals;
		}

		private void DecrementButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// An empty (NaN) value starts from the top of the range. The result is then clamped
			// and rounded, so 0.3 minus 0.1 with one decimal gives 0.2 instead of
			// 0.19999999999999998.
			this.currentValue = System.Double.IsNaN(this.currentValue) ? this.maximum : this.currentValue - this.step;
			if (this.currentValue < this.minimum)
			{
				this.currentValue = this.minimum;
			}
			this.currentValue = System.Math.Round(this.currentValue, this.decimals);
			this.valueTextBox.Text = this.currentValue.ToString();
			this.CommitValue(true);
		}

		private void IncrementButton_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Recording the text before the click lets the mouse-up commit compare against the
			// value the press started from.
			this.lastCommittedText = this.valueTextBox.Text;
		}

		private void IncrementButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// An empty value starts from the bottom of the range.
			this.currentValue = System.Double.IsNaN(this.currentValue) ? this.minimum : this.currentValue + this.step;
			if (this.currentValue > this.maximum)
			{
				this.currentValue = this.maximum;
			}
			this.currentValue = System.Math.Round(this.currentValue, this.decimals);
			this.valueTextBox.Text = this.currentValue.ToString();
			this.CommitValue(true);
		}

		private void SpinButton_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.CommitValue(false);
		}

		private void ValueTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			AppConfig.bbt = true;
		}

		private void ValueTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				// Enter reuses the focus-loss path to read and commit the typed text without
				// moving focus.
				this.ValueTextBox_LostFocus(null, null);
			}
			AppConfig.bbt = true;
		}

		private void ValueTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			AppConfig.bbt = false;
			this.currentValue = DrawingHelpers.ReadDoubleFromTextBox(this.valueTextBox, this.minimum, this.maximum);
			this.CommitValue(false);
		}
	}
}
