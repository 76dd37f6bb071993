/*
 * Shows the current time as text that refreshes once a second, formatted from three flags. The
 * constructor sets up the timer and fills the text once but does not start ticking. ApplyLayout
 * starts the timer when a config check passes, and otherwise moves the panel to a far offset.
 * OnUnloaded stops the timer. DescribeState writes the three flags out, and ApplyAttribute reads
 * them back by property name.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

public sealed class ClockWidget : TextEditorPanel
{
    public bool Use12HourFormat;
    DispatcherTimer Timer = new DispatcherTimer();
    public bool ShowSeconds = true;
    public bool ShowDate = true;

    public ClockWidget()
    {
        CardType = Card.Clock;
        Timer.Interval = TimeSpan.FromSeconds(1);
        Timer.Tick += new EventHandler(this.Timer_Tick);
        // Called directly so the text is filled at once rather than a second later, when the first
        // tick would arrive.
        Timer_Tick(null, null);
    }

    public override void ApplyLayout()
    {
        if (AppConfig.bmp(2, false))
        {
            Timer.Start();
        }
        else
        {
            // The timer is not started on this branch, so the text keeps the value set in the
            // constructor.
            Left = 100000;
        }
    }

    public override void OnUnloaded()
    {
        // Stops ticks once the panel is unloaded, before the base class tears down.
        Timer.Stop();
        base.OnUnloaded();
    }

    public override string DescribeState()
    {
        StringBuilder settings = new StringBuilder();
        settings.AppendLine(base.DescribeState());
        settings.AppendLine(StringTable.Get(-2080737926) + Use12HourFormat);
        settings.AppendLine("ShowSeconds=" + ShowSeconds);
        settings.AppendLine("ShowDate=" + ShowDate);
        return settings.ToString();
    }

    public override void ApplyAttribute(string property, string value)
    {
        if (property == StringTable.Get(-2080737981))
        {
            // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws
            // FormatException for anything else.
            Use12HourFormat = Convert.ToBoolean(value);
        }
        else if (property == StringTable.Get(-2080738000))
        {
            ShowSeconds = Convert.ToBoolean(value);
        }
        else if (property == "ShowDate")
        {
            ShowDate = Convert.ToBoolean(value);
        }
        else
        {
            // Properties not matched above fall through to the base class.
            base.ApplyAttribute(property, value);
        }
    }

    public override void ResetDefaults()
    {
        base.ResetDefaults();
        OnFontSizeChanged(48d);
    }

    void Timer_Tick(object sender, EventArgs e)
    {
        String format;

        if (Use12HourFormat)
        {
            format = StringTable.Get(-2080738007);
        }
        else
        {
            format = StringTable.Get(-2080738030);
        }

        // The pieces are appended in this order, so seconds follow this part and the date suffix
        // always comes last.
        format += StringTable.Get(-2080738021);

        if (ShowSeconds)
        {
            format += ":ss";
        }

        if (ShowDate)
        {
            format += StringTable.Get(-2080738034);
        }

        // A custom DateTime format string uses the current culture, and an invalid format throws
        // FormatException.
        SetValue(DateTime.Now.ToString(format));
    }

}
