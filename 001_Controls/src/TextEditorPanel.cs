/*
 * Displays a text item inside ContentCanvas through a TextArea. Each change override first calls
 * the base, then pushes the value into textArea and reruns RefreshTextLayout, or, for the six
 * color-related ones, reassigns the foreground brush. SetValue picks the text source from
 * ResourceIndex: an AppConfig.bmt resource, a RepeatCounts entry, the terms text, or a TextKey
 * lookup that falls back to the given value. ApplyAttribute routes name/value pairs into these
 * fields, and CreateEditor swaps the canvas out for an editable TextBox.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

public class TextEditorPanel : BaseItem
{
	private TextArea textArea = new TextArea();

	private TextBox editBox;

	/// <summary>
	/// Values above -1 select an AppConfig.bmt resource; -5 and -99 select the special branches of
	/// SetValue, and any other value uses the TextKey branch.
	/// </summary>
	public int ResourceIndex = -1;

	/// <summary>
	/// Written only by SetValue's TextKey branch and null before that, which is then what GetValue
	/// returns.
	/// </summary>
	private string storedText;

	public bool UseOffset = false;

	public TextEditorPanel()
	{
		CardType = Card.Text;
		SetContent(ContentCanvas);
		ContentCanvas.Children.Add(textArea);
	}

	public override void ApplyLayout()
	{
		base.ApplyLayout();
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnWidthChanged(double value)
	{
		base.OnWidthChanged(value);
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnHeightChanged(double value)
	{
		base.OnHeightChanged(value);
		// textArea.ReferenceHeight follows the item height on each height change.
		textArea.ReferenceHeight = base.Height;
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnSlotChanged(int value)
	{
		base.OnSlotChanged(value);
		// The slot value doubles as the text alignment code.
		textArea.Alignment = value;
		RefreshTextLayout();
	}

	private void RefreshTextLayout()
	{
		// While AppConfig.bbg is true, textArea keeps its last width, offset and padding.
		if (!AppConfig.bbg)
		{
			if (GetShowBorder())
			{
				// If the item is narrower than GetMinSize(), the text area takes GetMinSize() as its width
				// rather than shrinking further.
				if (base.Width < GetMinSize())
				{
					textArea.Width = GetMinSize();
				}
				else
				{
					// Width 200, border 2 and padding 8 give 200 - (2 + 8) * 2 = 180.
					textArea.Width = base.Width - (GetBorderThickness() + GetPadding()) * 2.0;
				}
				textArea.BorderOffset = GetBorderThickness();
			}
			else
			{
				// Without a border only padding is taken off: 200 - 8 * 2 = 184, with no minimum.
				textArea.Width = base.Width - GetPadding() * 2.0;
				textArea.BorderOffset = 0.0;
			}
			textArea.InnerPadding = GetPadding();
			textArea.RefreshLayout();
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnMarginChanged(double value)
	{
		base.OnMarginChanged(value);
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnFontFamilyChanged(string value)
	{
		base.OnFontFamilyChanged(value);
		textArea.FontFamily = new FontFamily(value);
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnBoldChanged(bool value)
	{
		base.OnBoldChanged(value);
		if (value)
		{
			textArea.FontWeight = FontWeights.Bold;
		}
		else
		{
			textArea.FontWeight = FontWeights.Normal;
		}
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnItalicChanged(bool value)
	{
		base.OnItalicChanged(value);
		if (value)
		{
			textArea.FontStyle = FontStyles.Italic;
		}
		else
		{
			textArea.FontStyle = FontStyles.Normal;
		}
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnFontSizeChanged(double value)
	{
		base.OnFontSizeChanged(value);
		textArea.FontSize = value;
		RefreshTextLayout();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnSpacingChanged(double value)
	{
		base.OnSpacingChanged(value);
		RefreshTextLayout();
	}

	private void RefreshForeground()
	{
		textArea.Foreground = GetForegroundBrush();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnColorIndexChanged(int value)
	{
		base.OnColorIndexChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnBrushChanged(Color value)
	{
		base.OnBrushChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnTextColorChanged(Color value)
	{
		base.OnTextColorChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnThemeNameChanged(string value)
	{
		base.OnThemeNameChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnBackgroundIndexChanged(int value)
	{
		base.OnBackgroundIndexChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void OnAccentIndexChanged(int value)
	{
		base.OnAccentIndexChanged(value);
		RefreshForeground();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetValue()
	{
		// With ResourceIndex 3, UseOffset true and AppConfig.ayy 10 this reads bmt(13); for -5 and
		// -99 it returns storedText, not the shown text.
		if (ResourceIndex > -1)
		{
			if (UseOffset)
			{
				return AppConfig.bmt(ResourceIndex + AppConfig.ayy);
			}
			return AppConfig.bmt(ResourceIndex);
		}
		return storedText;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValue(string value)
	{
		// When IsLocked is set and AppConfig.bmp(1, false) is false, the item is moved far off screen
		// instead of being filled.
		if (IsLocked && !AppConfig.bmp(1, false))
		{
			Left = 100000.0;
			return;
		}
		if (ResourceIndex > -1)
		{
			if (UseOffset)
			{
				// Resource text goes through GetActionText with GetAction() like the TextKey
				// branch, but is not copied into storedText.
				textArea.Text = AppConfig.GetActionText(AppConfig.bmt(ResourceIndex + AppConfig.ayy), GetAction());
			}
			else
			{
				textArea.Text = AppConfig.GetActionText(AppConfig.bmt(ResourceIndex), GetAction());
			}
		}
		else if (ResourceIndex == -5)
		{
			// Index -5 indexes AppConfig.RepeatCounts by GetAction() minus 80, so GetAction() below 80 throws.
			textArea.Text = AppConfig.RepeatCounts[(int)GetAction() - 80].ToString();
		}
		else if (ResourceIndex == -99)
		{
			textArea.Text = AppConfig.ReadTermsText();
		}
		else
		{
			string text = AppConfig.bmz(TextKey);
			// A non-empty AppConfig.bmz(TextKey) overrides the passed value, and only this branch
			// updates storedText.
			if (text == string.Empty)
			{
				text = value;
			}
			textArea.Text = AppConfig.GetActionText(text, GetAction());
			storedText = text;
		}
		// The locked path returns before this, so its layout is not refreshed.
		RefreshTextLayout();
	}

	public override string DescribeState()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(base.DescribeState());
		// Lines come out in order: base state, ResourceIndex, UseOffset, the current value, then
		// DescribeText().
		stringBuilder.AppendLine(StringTable.Get(-2080738417) + ResourceIndex);
		stringBuilder.AppendLine(StringTable.Get(-2080738689) + UseOffset.ToString());
		stringBuilder.AppendLine(StringTable.Get(-2080738822) + AppConfig.EscapeLineBreaks(GetValue()));
		stringBuilder.AppendLine(DescribeText());
		return stringBuilder.ToString();
	}

	public override void ApplyAttribute(string name, string value)
	{
		if (name == StringTable.Get(-2080721110))
		{
			// Convert.ToInt32 and Convert.ToBoolean throw FormatException on text they cannot
			// parse.
			ResourceIndex = Convert.ToInt32(value);
			return;
		}
		if (name == StringTable.Get(-2080721127))
		{
			UseOffset = Convert.ToBoolean(value);
			return;
		}
		if (name == StringTable.Get(-2080720911))
		{
			// The value goes through SetValue, so ResourceIndex and UseOffset must already be
			// applied for the right branch to run, and a locked item is moved off screen instead.
			SetValue(AppConfig.UnescapeLineBreaks(value));
			return;
		}
		// TryTextAttribute gets the name before the base class and stops the chain when it returns true.
		if (TryTextAttribute(name, value))
		{
			return;
		}
		base.ApplyAttribute(name, value);
	}

	public override void ApplyCursor(Cursor cursor)
	{
		base.ApplyCursor(cursor);
		ApplyCursor(textArea, cursor);
	}

	public override void ResetDefaults()
	{
		base.ResetDefaults();
		// Calls the overrides rather than setting textArea alone, so both the base and textArea
		// receive size 24, bold, upright and color index 0.
		OnFontSizeChanged(24.0);
		textArea.Height = double.NaN;
		// Set on textArea directly, without OnSlotChanged, so the base slot value is unchanged.
		textArea.Alignment = 4;
		OnBoldChanged(true);
		IsScalable = true;
		OnItalicChanged(false);
		OnColorIndexChanged(0);
		RefreshTextLayout();
	}

	/// <summary>
	/// The size is copied once; the change overrides only touch textArea, so later resizes leave
	/// editBox as it is.
	/// </summary>
	public void CreateEditor()
	{
		editBox = new TextBox();
		SetContent(editBox);
		editBox.Text = textArea.Text;
		editBox.Width = base.Width;
		editBox.Height = base.Height;
	}
}
