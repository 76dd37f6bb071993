using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// A text box the guest types into (NumberFieldItem in the editor's files): a name, a phone
/// number, an e-mail, a message, an answer the window prints as it is shown. One line, or
/// several when more than one line is allowed; Enter on a one-line box raises the enter
/// handlers, so the window can move on to the next box.
/// </summary>
public class EditorItem : BaseItem
{
    /// <summary>
    /// The box itself.
    /// </summary>
    public readonly RichTextBox Input = new RichTextBox();
    private EventHandler enterPressed;
    private string committed = string.Empty;
    private string file = string.Empty;
    private int maxLines = 1;

    public EditorItem()
    {
        CardType = ElementKind.NumberField;
        Input.BorderThickness = new Thickness(0.0);
        Input.Background = Brushes.Transparent;
        Input.VerticalContentAlignment = VerticalAlignment.Center;
        Input.AcceptsReturn = false;
        Input.PreviewKeyDown += OnInputKeyDown;
        SetContent(Input);
    }

    public void SetEnterHandler(EventHandler handler) => enterPressed += handler;

    private void OnInputKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter && !Input.AcceptsReturn)
        {
            enterPressed?.Invoke(this, EventArgs.Empty);
            e.Handled = true;
        }
    }

    public override string GetValue() => GetText();

    public override void SetValue(string text)
    {
        base.SetValue(text);
        Input.Document.Blocks.Clear();
        Input.Document.Blocks.Add(new Paragraph(new Run(text ?? string.Empty)));
        committed = GetText();
    }

    /// <summary>
    /// What the box holds, without the line end the document keeps after its last line.
    /// </summary>
    public string GetText() => new TextRange(Input.Document.ContentStart, Input.Document.ContentEnd).Text.TrimEnd('\r', '\n');
    public void SetText(string text) => SetValue(text);

    /// <summary>
    /// Ties the box to a text file (the message's QuestionTemplateFile, the answer's AnswerFile): it shows what the file
    /// holds, or writes the empty box to it while there is none (so Skip, which commits no box,
    /// finds the file that the message and question steps open), and CommitText writes the box
    /// back to it.
    /// </summary>
    public void BindToFile(string path)
    {
        file = path ?? string.Empty;
        SetValue(string.Empty);
        if (File.Exists(file))
        {
            using (FileStream stream = File.OpenRead(file))
            {
                new TextRange(Input.Document.ContentStart, Input.Document.ContentEnd).Load(stream, DataFormats.Rtf);
            }
        }
        else if (file != string.Empty)
        {
            CommitText();
        }
    }

    /// <summary>
    /// Takes what was typed as the item's value: a name, id or e-mail box gives it back to the
    /// value the window filled it from (UserName, UserId, UserEmail: ApplyStepRules), a box tied to a file
    /// writes it there for the message and question steps (HandleCommand).
    /// </summary>
    public void CommitText()
    {
        committed = GetText();
        base.SetValue(committed);
        if (Kind == ElementKind.NameField)
        {
            AppConfig.UserName = committed;
        }
        else if (Kind == ElementKind.IdField)
        {
            AppConfig.UserId = committed;
        }
        else if (Kind == ElementKind.EmailField)
        {
            AppConfig.UserEmail = committed;
        }
        else if (file != string.Empty)
        {
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                new TextRange(Input.Document.ContentStart, Input.Document.ContentEnd).Save(stream, DataFormats.Rtf);
            }
        }
    }

    /// <summary>
    /// Marks the box as wrongly filled: a red border, and the focus back in the box.
    /// </summary>
    public void ShowError()
    {
        SetBorderColor(Colors.Red);
        SetBorderThickness(Math.Max(3.0, GetBorderThickness()));
        SetShowBorder(true);
        Input.Focus();
    }

    /// <summary>
    /// How many lines the box takes: 1 keeps it on one line.
    /// </summary>
    public void SetMaxLength(int lines)
    {
        maxLines = Math.Max(1, lines);
        Input.AcceptsReturn = lines > 1;
        Input.VerticalScrollBarVisibility = lines > 1 ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
        Input.VerticalContentAlignment = lines > 1 ? VerticalAlignment.Top : VerticalAlignment.Center;
    }

    public override void OnFontFamilyChanged(string value)
    {
        base.OnFontFamilyChanged(value);
        Input.FontFamily = new FontFamily(value);
    }

    public override void OnFontSizeChanged(double value)
    {
        base.OnFontSizeChanged(value);
        if (value > 0.0)
        {
            Input.FontSize = value;
        }
    }

    public override void OnBoldChanged(bool value)
    {
        base.OnBoldChanged(value);
        Input.FontWeight = value ? FontWeights.Bold : FontWeights.Normal;
    }

    public override void OnItalicChanged(bool value)
    {
        base.OnItalicChanged(value);
        Input.FontStyle = value ? FontStyles.Italic : FontStyles.Normal;
    }

    public override void OnTextColorChanged(Color value)
    {
        base.OnTextColorChanged(value);
        Input.Foreground = new SolidColorBrush(value);
    }

    /// <summary>
    /// The column of the 3 x 3 alignment places the text left, centred or right.
    /// </summary>
    public override void OnSlotChanged(int value)
    {
        base.OnSlotChanged(value);
        Input.Document.TextAlignment = value % 3 == 0 ? TextAlignment.Left : value % 3 == 1 ? TextAlignment.Center : TextAlignment.Right;
    }

    public override void SetCursor(Cursor cursor)
    {
        base.SetCursor(cursor);
        ApplyCursor(Input, cursor);
    }

    public override string DescribeState() => base.DescribeState() + Environment.NewLine + DescribeText() + Environment.NewLine + "Lines" + Separator + maxLines;

    public override void SetProperty(string name, string text)
    {
        if (name == "Lines")
        {
            SetMaxLength(Convert.ToInt32(text));
        }
        else if (!TryTextAttribute(name, text))
        {
            base.SetProperty(name, text);
        }
    }
}
