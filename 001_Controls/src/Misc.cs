/*
 * Prints an image file on one of four configured printers and drives two kinds of display card: an
 * orbiting image slot and a two-area text panel. PrintJob's constructor asks DefaultPrinter for a
 * printer name, and DefaultPrinter checks candidates with IsPrinterDisabled and HasPrinterError.
 * The constructor then lets CachePrinterInfo refresh the static paper metrics that the orientation
 * choice and PageToPrint both read, and prints either on the calling thread or on a
 * BackgroundWorker. OrbitAnimator moves itself and a companion shadow slot around each entry of
 * its items list on every timer tick, and forwards nearly every property setter to that shadow.
 * TextPanel's LoadMedia builds the MediaExpandos list, GetExpandoText turns an entry into text,
 * and its setters rerun LayoutTexts or UpdateForeground.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Printing;
using System.Windows.Threading;

public sealed class PrintJob
{
	/// <summary>
	/// Paper and resolution metrics are static, so every PrintJob shares them; CachePrinterInfo
	/// overwrites them, and later jobs read whatever the last cache left.
	/// </summary>
	public static int PaperWidth;

	public static int PaperHeight;

	public static int ResolutionX;

	public static int ResolutionY;

	/// <summary>
	/// Filled from HardMarginX/HardMarginY; PageToPrint subtracts each one twice from the paper
	/// size.
	/// </summary>
	public static double MarginX;

	public static double MarginY;

	public static double DefaultMarginX;

	public static double DefaultMarginY;

	/// <summary>
	/// The constructor treats this localized text the same as an empty name, meaning no usable
	/// printer.
	/// </summary>
	public static string NoPrinterName = LocalizationHelper.GetString(1250);

	// Every slot starts empty, the "no printer" that the checks below and the settings form compare with.
	public static string[] PrinterNames = { string.Empty, string.Empty, string.Empty, string.Empty };

	/// <summary>
	/// With rotation off, DefaultPrinter always returns slot 0 without checking it.
	/// </summary>
	public static bool isRotationEnabled = false;

	/// <summary>
	/// A value of 1 means the first healthy slot in order 0 to 3; any other value means round-robin
	/// starting after the slot used last time.
	/// </summary>
	public static int rotationMode = 1;

	/// <summary>
	/// Starts at -1 so the first round-robin increment lands on slot 0.
	/// </summary>
	public static int rotationIndex = -1;

	/// <summary>
	/// Set once by the constructor; PageToPrint swaps paper width and height when it is true.
	/// </summary>
	private bool PageLandscape = false;

	private PrintDocument NewDocument;

	private BackgroundWorker Worker;

	/// <summary>
	/// Path is reopened on every PrintPage event rather than held open.
	/// </summary>
	private string ImageToPrint;

	/// <summary>
	/// When no printer is found the constructor shows a dialog and returns early, so NewDocument
	/// stays null and nothing is sent to the spooler.
	/// </summary>
	public PrintJob(string ImagePath, int PrintCount, bool UseColor, bool UseDraft)
	{
		string PrintingPrinter = DefaultPrinter();
		if (PrintingPrinter == NoPrinterName || PrintingPrinter == string.Empty)
		{
			MessageDialog.Show(LocalizationHelper.GetString(1263), false, false);
			return;
		}
		this.NewDocument = new PrintDocument();
		this.NewDocument.PrinterSettings.PrinterName = PrintingPrinter;
		this.NewDocument.PrintController = new StandardPrintController();
		this.NewDocument.PrintPage += this.PageToPrint;
		// DefaultPrinter returns an entry of PrinterNames, so this finds the first slot holding
		// that name and caches its metrics before orientation is chosen.
		for (int Index = 0; Index < 4; Index++)
		{
			if (PrintingPrinter == PrintJob.PrinterNames[Index])
			{
				CachePrinterInfo(PrintingPrinter, Index);
				break;
			}
		}
		// Fills AppConfig.ImageWidth and ImageHeight, which the orientation test reads next.
		AppConfig.ReadImageSize(ImagePath);
		// Example: portrait paper 827x1169 with a 1600x1200 image fails the width<height test, so
		// the page goes landscape. Landscape paper with that same image stays portrait. A square
		// image gives landscape on either paper.
		if (PrintJob.PaperWidth > PrintJob.PaperHeight)
		{
			if (AppConfig.ImageWidth > AppConfig.ImageHeight)
			{
				this.PageLandscape = false;
			}
			else
			{
				this.PageLandscape = true;
			}
		}
		else if (AppConfig.ImageWidth < AppConfig.ImageHeight)
		{
			this.PageLandscape = false;
		}
		else
		{
			this.PageLandscape = true;
		}
		this.NewDocument.DefaultPageSettings.Landscape = this.PageLandscape;
		this.NewDocument.DefaultPageSettings.Color = UseColor;
		if (UseDraft)
		{
			this.NewDocument.DefaultPageSettings.PrinterResolution.Kind = PrinterResolutionKind.Draft;
		}
		// PrinterSettings.Copies is a short, hence the narrowing cast.
		this.NewDocument.PrinterSettings.Copies = (short)PrintCount;
		this.ImageToPrint = ImagePath;
		// On the background path the constructor returns before printing finishes. On both paths a
		// print failure is only logged by SendJobToSpooler.
		if (AppConfig.UseBackgroundThreads)
		{
			this.Worker = new BackgroundWorker();
			this.Worker.DoWork += this.SendJobToSpooler;
			this.Worker.RunWorkerAsync();
		}
		else
		{
			this.SendJobToSpooler(null, null);
		}
	}

	/// <summary>
	/// Returns true for an empty slot name so that DefaultPrinter skips empty slots. Backslashes
	/// and both quote kinds are escaped before the name is formatted into the WMI query.
	/// </summary>
	public static bool IsPrinterDisabled(string PrinterName)
	{
		bool ReturnValue = false;
		if (PrinterName == string.Empty)
		{
			return true;
		}
		string SafeName = PrinterName == null ? null : PrinterName.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
		ManagementObjectSearcher PrinterSearcher = new ManagementObjectSearcher(string.Format(StringTable.Get(-2080741164), SafeName));
		// Names are compared case-insensitively here. If several returned objects match, the last
		// one decides the result.
		foreach (ManagementObject PrinterObject in PrinterSearcher.Get())
		{
			if (PrinterObject[StringTable.Get(-2080741203)].ToString().ToLower() == PrinterName.ToLower())
			{
				ReturnValue = PrinterObject[StringTable.Get(-2080741224)].ToString().ToLower() == StringTable.Get(-2080741238);
			}
		}
		if (ReturnValue)
		{
			// Only a disabled result is logged.
			AppConfig.WriteLog(3, 1, LocalizationHelper.GetString(1251) + StringTable.Get(-2080723596) + PrinterName);
		}
		return ReturnValue;
	}

	/// <summary>
	/// Reports true if the named queue or any job in it shows a problem, and logs the reason. An
	/// empty name also counts as an error.
	/// </summary>
	public static bool HasPrinterError(string PrinterName)
	{
		if (PrinterName == string.Empty)
		{
			return true;
		}
		string CheckStatus;
		string StatusError = LocalizationHelper.GetString(1252);
		string StatusPaperOut = LocalizationHelper.GetString(1253);
		CheckStatus = string.Empty;
		// Queues on the local print server are listed, covering both local printers and
		// connections. Refresh is called so that the status flags are current.
		PrintServer PrintServerObject = new PrintServer();
		EnumeratedPrintQueueTypes[] PrintQueueTypes = new EnumeratedPrintQueueTypes[2]
		{
			EnumeratedPrintQueueTypes.Local,
			EnumeratedPrintQueueTypes.Connections
		};
		foreach (PrintQueue PrintQueueObject in PrintServerObject.GetPrintQueues(PrintQueueTypes))
		{
			PrintQueueObject.Refresh();
			// Unlike IsPrinterDisabled, this name match is case-sensitive.
			if (PrintQueueObject.Name == PrinterName)
			{
				// Queue conditions are checked in a fixed priority. Only the first one that holds
				// sets the status, and a missing-toner queue reports the same text as low toner.
				if (!PrintQueueObject.HasToner || PrintQueueObject.IsTonerLow)
				{
					CheckStatus = LocalizationHelper.GetString(1254);
				}
				else if (PrintQueueObject.IsInError)
				{
					CheckStatus = StatusError;
				}
				else if (PrintQueueObject.IsOutOfMemory)
				{
					CheckStatus = LocalizationHelper.GetString(1255);
				}
				else if (PrintQueueObject.IsOutOfPaper)
				{
					CheckStatus = StatusPaperOut;
				}
				else if (PrintQueueObject.IsPaperJammed)
				{
					CheckStatus = LocalizationHelper.GetString(1256);
				}
				else if (PrintQueueObject.IsDoorOpened)
				{
					CheckStatus = LocalizationHelper.GetString(1257);
				}
				else if (PrintQueueObject.IsOutputBinFull)
				{
					CheckStatus = LocalizationHelper.GetString(1258);
				}
				PrintJobInfoCollection JobCollection = PrintQueueObject.GetPrintJobInfoCollection();
				// Every job is checked in turn, and a later job with a flagged condition
				// overwrites the queue's status. The final text is therefore the last problem
				// found.
				foreach (PrintSystemJobInfo JobInfo in JobCollection)
				{
					if (JobInfo.IsBlocked)
					{
						CheckStatus = LocalizationHelper.GetString(1259);
					}
					else if (JobInfo.IsInError)
					{
						CheckStatus = StatusError;
					}
					else if (JobInfo.IsOffline)
					{
						CheckStatus = LocalizationHelper.GetString(1260);
					}
					else if (JobInfo.IsPaperOut)
					{
						CheckStatus = StatusPaperOut;
					}
					else if (JobInfo.IsUserInterventionRequired)
					{
						CheckStatus = LocalizationHelper.GetString(1261);
					}
				}
			}
		}
		if (CheckStatus != string.Empty)
		{
			AppConfig.WriteLog(3, 1, LocalizationHelper.GetString(1262) + StringTable.Get(-2080723596) + PrinterName + StringTable.Get(-2080765087) + CheckStatus);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records the name in the slot and copies the printer's default paper size, resolution and
	/// hard margins into the shared statics. If any step throws, fixed fallback values are used
	/// instead, in the same units as PaperSize and HardMargin.
	/// </summary>
	public static void CachePrinterInfo(string PrinterName, int Index)
	{
		PrintDocument NewDocument = new PrintDocument();
		try
		{
			NewDocument.PrinterSettings.PrinterName = PrinterName;
			// Written before the metrics are read, so the slot keeps the new name even when the
			// fallback branch runs afterwards.
			PrinterNames[Index] = PrinterName;
			PrintJob.PaperWidth = NewDocument.DefaultPageSettings.PaperSize.Width;
			PrintJob.PaperHeight = NewDocument.DefaultPageSettings.PaperSize.Height;
			PrintJob.ResolutionX = NewDocument.DefaultPageSettings.PrinterResolution.X;
			PrintJob.ResolutionY = NewDocument.DefaultPageSettings.PrinterResolution.Y;
			PrintJob.MarginX = NewDocument.DefaultPageSettings.HardMarginX;
			PrintJob.MarginY = NewDocument.DefaultPageSettings.HardMarginY;
		}
		catch
		{
			PrintJob.PaperWidth = 827;
			PrintJob.PaperHeight = 1169;
			PrintJob.ResolutionX = 360;
			PrintJob.ResolutionY = 360;
			PrintJob.MarginX = 11.0;
			PrintJob.MarginY = 11.0;
		}
	}

	/// <summary>
	/// Each candidate costs one WMI query plus one print-queue scan. When no slot passes both
	/// checks, slot 0 is returned anyway, and the constructor rejects it if it is empty.
	/// </summary>
	private static string DefaultPrinter()
	{
		if (isRotationEnabled)
		{
			if (rotationMode == 1)
			{
				for (int Index = 0; Index < 4; Index++)
				{
					if (!IsPrinterDisabled(PrinterNames[Index]) && !HasPrinterError(PrinterNames[Index]))
					{
						return PrinterNames[Index];
					}
				}
			}
			else
			{
				// Example: if the index was 3 it becomes 4 and wraps to 0. If it was 1 it becomes
				// 2, and slots 2, 3, 0 and 1 are tried in that order.
				rotationIndex++;
				if (rotationIndex == 4)
				{
					rotationIndex = 0;
				}
				for (int Index2 = rotationIndex; Index2 < 4; Index2++)
				{
					if (!IsPrinterDisabled(PrinterNames[Index2]) && !HasPrinterError(PrinterNames[Index2]))
					{
						return PrinterNames[Index2];
					}
				}
				// The second loop covers the slots before the starting index, so every slot is
				// tried once.
				for (int Index = 0; Index < rotationIndex; Index++)
				{
					if (!IsPrinterDisabled(PrinterNames[Index]) && !HasPrinterError(PrinterNames[Index]))
					{
						return PrinterNames[Index];
					}
				}
			}
		}
		return PrinterNames[0];
	}

	/// <summary>
	/// Its parameters are unused, which lets the synchronous path call it with nulls. Exceptions
	/// from Print are caught and their message is logged.
	/// </summary>
	private void SendJobToSpooler(object Sender, DoWorkEventArgs DoWorkEvent)
	{
		try
		{
			NewDocument.Print();
		}
		catch (Exception ex)
		{
			AppConfig.WriteLog(3, 0, ex.Message);
		}
	}

	/// <summary>
	/// HasMorePages is never set, so each copy is a single page. The image is drawn at the origin
	/// into the paper size minus both hard margins on each axis.
	/// </summary>
	private void PageToPrint(object Sender, PrintPageEventArgs PrintPageEvent)
	{
		FileStream ImageFile = new FileStream(ImageToPrint, FileMode.Open, FileAccess.Read);
		try
		{
			if (PageLandscape)
			{
				// Example: paper 827x1169 with 11 margins gives 805x1147 in portrait, and this
				// swapped branch gives 1147x805 for landscape.
				PrintPageEvent.Graphics.DrawImage(Image.FromStream(ImageFile), new Rectangle(0, 0, (int)((double)PrintJob.PaperHeight - MarginY * 2.0), (int)((double)PrintJob.PaperWidth - MarginX * 2.0)));
			}
			else
			{
				PrintPageEvent.Graphics.DrawImage(Image.FromStream(ImageFile), new Rectangle(0, 0, (int)((double)PrintJob.PaperWidth - MarginX * 2.0), (int)((double)PrintJob.PaperHeight - MarginY * 2.0)));
			}
		}
		finally
		{
			// The finally block closes the file even when decoding or drawing throws.
			ImageFile.Dispose();
		}
	}
}

public sealed class OrbitAnimator : ImageSlot
{
	/// <summary>
	/// Handlers receive the action code of the item that was just positioned.
	/// </summary>
	public delegate void OrbitTickHandler(ActionCode Action);

	/// <summary>
	/// Changed only through AddTickHandler and RemoveTickHandler, and invoked at the end of each
	/// tick.
	/// </summary>
	private OrbitTickHandler OnStepChanged;

	/// <summary>
	/// Only stored and returned by GetAngle and SetAngle; the tick does not use it.
	/// </summary>
	private double PreviousAngle;

	private System.Windows.Controls.Canvas AnimationCanvas;

	/// <summary>
	/// Index of the next item to place. It wraps to 0 after the last item.
	/// </summary>
	private int MediaIndex;

	/// <summary>
	/// Hit testing is turned off in both constructors so that clicks pass through the shadow.
	/// </summary>
	public ImageSlot shadow = new ImageSlot();

	public DispatcherTimer timer = new DispatcherTimer();

	public List<BaseItem> items = new List<BaseItem>();

	/// <summary>
	/// No canvas is set and the timer Tick is not subscribed here; only the canvas constructor
	/// wires ticking.
	/// </summary>
	public OrbitAnimator()
	{
		CardType = Card.Orbit;
		shadow.IsHitTestVisible = false;
	}

	public OrbitAnimator(System.Windows.Controls.Canvas AnimationCanvas)
	{
		CardType = Card.Orbit;
		shadow.IsHitTestVisible = false;
		this.AnimationCanvas = AnimationCanvas;
		timer.Tick += MediaTimer_Tick;
	}

	/// <summary>
	/// Lock-free add: combines the handler with a snapshot and installs it only if the field still
	/// holds that snapshot. Otherwise it retries with the value another thread stored.
	/// </summary>
	public void AddTickHandler(OrbitTickHandler value)
	{
		OrbitTickHandler OnStepChangedEventHandler = OnStepChanged;
		OrbitTickHandler OnStepChangedEventHandler2;
		do
		{
			OnStepChangedEventHandler2 = OnStepChangedEventHandler;
			OrbitTickHandler value2 = (OrbitTickHandler)Delegate.Combine(OnStepChangedEventHandler2, value);
			OnStepChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref OnStepChanged, value2, OnStepChangedEventHandler2);
		}
		while (OnStepChangedEventHandler != OnStepChangedEventHandler2);
	}

	/// <summary>
	/// Same compare-and-retry loop as AddTickHandler. Removing a handler that is not in the list
	/// leaves the list unchanged.
	/// </summary>
	public void RemoveTickHandler(OrbitTickHandler value)
	{
		OrbitTickHandler OnStepChangedEventHandler = OnStepChanged;
		OrbitTickHandler OnStepChangedEventHandler2;
		do
		{
			OnStepChangedEventHandler2 = OnStepChangedEventHandler;
			OrbitTickHandler value2 = (OrbitTickHandler)Delegate.Remove(OnStepChangedEventHandler2, value);
			OnStepChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref OnStepChanged, value2, OnStepChangedEventHandler2);
		}
		while (OnStepChangedEventHandler != OnStepChangedEventHandler2);
	}

	public void RegisterElements()
	{
		VisibilityHelper.Register(this);
		VisibilityHelper.Register(shadow);
	}

	public double GetAngle()
	{
		return PreviousAngle;
	}

	public void SetAngle(double Angle)
	{
		PreviousAngle = Angle;
	}

	/// <summary>
	/// Each setter applies the value to this slot and then copies it to the shadow, keeping the two
	/// in step; SetTilt and SetMirrored alter the value first.
	/// </summary>
	public override void SetLoopCount(int TheValue)
	{
		base.SetLoopCount(TheValue);
		shadow.SetLoopCount(TheValue);
	}

	public override void SetLocked(bool TheValue)
	{
		base.SetLocked(TheValue);
		shadow.SetLocked(TheValue);
	}

	public override void SetAlwaysInFront(bool TheValue)
	{
		base.SetAlwaysInFront(TheValue);
		shadow.SetAlwaysInFront(TheValue);
	}

	public override void SetBackgroundColor(System.Windows.Media.Color TheValue)
	{
		base.SetBackgroundColor(TheValue);
		shadow.SetBackgroundColor(TheValue);
	}

	public override void SetTilt(double TheValue)
	{
		base.SetTilt(TheValue);
		// The shadow's tilt is reflected about 180 degrees; for example, 30 becomes 150.
		shadow.SetTilt(180.0 - TheValue);
	}

	public override void SetCornerRadius(double TheValue)
	{
		base.SetCornerRadius(TheValue);
		shadow.SetCornerRadius(TheValue);
	}

	public override void SetZOrder(int TheValue)
	{
		base.SetZOrder(TheValue);
		shadow.SetZOrder(TheValue);
	}

	public override void SetBorderStyle(int TheValue)
	{
		base.SetBorderStyle(TheValue);
		shadow.SetBorderStyle(TheValue);
	}

	public override void SetImagePath(string TheValue)
	{
		base.SetImagePath(TheValue);
		shadow.SetImagePath(TheValue);
	}

	public override void SetFitMode(int TheValue)
	{
		base.SetFitMode(TheValue);
		shadow.SetFitMode(TheValue);
	}

	public override void SetBorderColor(System.Windows.Media.Color TheValue)
	{
		base.SetBorderColor(TheValue);
		shadow.SetBorderColor(TheValue);
	}

	public override void SetShadowColor(System.Windows.Media.Color TheValue)
	{
		base.SetShadowColor(TheValue);
		shadow.SetShadowColor(TheValue);
	}

	public override void SetShadowDepth(double TheValue)
	{
		base.SetShadowDepth(TheValue);
		shadow.SetShadowDepth(TheValue);
	}

	public override void SetShowBorder(bool TheValue)
	{
		base.SetShowBorder(TheValue);
		shadow.SetShowBorder(TheValue);
	}

	public override void SetFrameIndex(int TheValue)
	{
		base.SetFrameIndex(TheValue);
		shadow.SetFrameIndex(TheValue);
	}

	public override void SetTransitionType(int TheValue)
	{
		base.SetTransitionType(TheValue);
		shadow.SetTransitionType(TheValue);
	}

	public override void SetActionText(string TheValue)
	{
		base.SetActionText(TheValue);
		shadow.SetActionText(TheValue);
	}

	public override void SetActionTarget(int TheValue)
	{
		base.SetActionTarget(TheValue);
		shadow.SetActionTarget(TheValue);
	}

	public override void SetHighlightColor(System.Windows.Media.Color TheValue)
	{
		base.SetHighlightColor(TheValue);
		shadow.SetHighlightColor(TheValue);
	}

	public override void SetGlowColor(System.Windows.Media.Color TheValue)
	{
		base.SetGlowColor(TheValue);
		shadow.SetGlowColor(TheValue);
	}

	public override void SetBorderThickness(double TheValue)
	{
		base.SetBorderThickness(TheValue);
		shadow.SetBorderThickness(TheValue);
	}

	public override void SetOpacityLevel(double TheValue)
	{
		base.SetOpacityLevel(TheValue);
		shadow.SetOpacityLevel(TheValue);
	}

	public override void SetItemHeight(double TheValue)
	{
		base.SetItemHeight(TheValue);
		shadow.SetItemHeight(TheValue);
	}

	public override void SetStartAngle(double TheValue)
	{
		base.SetStartAngle(TheValue);
		shadow.SetStartAngle(TheValue);
	}

	public override void SetMirrored(bool TheValue)
	{
		base.SetMirrored(TheValue);
		// The shadow always gets the opposite mirror flag.
		shadow.SetMirrored(!TheValue);
	}

	public override void SetShowShadow(bool TheValue)
	{
		base.SetShowShadow(TheValue);
		shadow.SetShowShadow(TheValue);
	}

	public override void SetVisibleInEvent(bool TheValue)
	{
		base.SetVisibleInEvent(TheValue);
		shadow.SetVisibleInEvent(TheValue);
	}

	public override void SetPadding(double TheValue)
	{
		base.SetPadding(TheValue);
		shadow.SetPadding(TheValue);
	}

	public override void SetItemWidth(double TheValue)
	{
		base.SetItemWidth(TheValue);
		shadow.SetItemWidth(TheValue);
	}

	public override void SetSoundPath(string TheValue)
	{
		base.SetSoundPath(TheValue);
		shadow.SetSoundPath(TheValue);
	}

	public override void SetDisplayMode(int TheValue)
	{
		base.SetDisplayMode(TheValue);
		shadow.SetDisplayMode(TheValue);
	}

	public override void SetScale(double TheValue)
	{
		base.SetScale(TheValue);
		shadow.SetScale(TheValue);
	}

	public override void SetFadeInDuration(double TheValue)
	{
		base.SetFadeInDuration(TheValue);
		shadow.SetFadeInDuration(TheValue);
	}

	public override void SetFadeOutDuration(double TheValue)
	{
		base.SetFadeOutDuration(TheValue);
		shadow.SetFadeOutDuration(TheValue);
	}

	public override void SetStartDelay(double TheValue)
	{
		base.SetStartDelay(TheValue);
		shadow.SetStartDelay(TheValue);
	}

	public override void SetDisplayDuration(double TheValue)
	{
		base.SetDisplayDuration(TheValue);
		shadow.SetDisplayDuration(TheValue);
	}

	public override void SetAnimationType(int TheValue)
	{
		base.SetAnimationType(TheValue);
		shadow.SetAnimationType(TheValue);
	}

	public override void SetKeepAspect(bool TheValue)
	{
		base.SetKeepAspect(TheValue);
		shadow.SetKeepAspect(TheValue);
	}

	public override void SetClickable(bool TheValue)
	{
		base.SetClickable(TheValue);
		shadow.SetClickable(TheValue);
	}

	/// <summary>
	/// A tick advances MediaIndex after placing an item, so this returns the action of the item due
	/// next. It needs a non-empty items list.
	/// </summary>
	public ActionCode GetCurrentTarget()
	{
		return items[MediaIndex].GetActionCode();
	}

	/// <summary>
	/// The timer is stopped before the base unload, so no tick fires on an unloaded slot.
	/// </summary>
	public override void Unload()
	{
		timer.Stop();
		base.Unload();
	}

	/// <summary>
	/// The interval comes from SecondsPerImage. With an empty list the timer is not started. The
	/// index is reset and one tick runs at once, so the first item appears without waiting one
	/// interval.
	/// </summary>
	public override void Start()
	{
		if (AppConfig.IsAnimationEnabled())
		{
			timer.Interval = TimeSpan.FromSeconds(AppConfig.SecondsPerImage);
			if (items.Count > 0)
			{
				timer.Start();
				MediaIndex = 0;
				MediaTimer_Tick(null, null);
			}
		}
	}

	public void StopAnimation()
	{
		timer.Stop();
	}

	/// <summary>
	/// Places this slot and the shadow beside items[MediaIndex], advances the index and notifies
	/// handlers, in that order.
	/// </summary>
	private void MediaTimer_Tick(object Sender, EventArgs EventArguments)
	{
		ActionCode CurrentAction = items[MediaIndex].GetActionCode();
		// Sets this slot's rotation from the current item before that angle is read back for both
		// placements.
		SetRotation(items[MediaIndex].GetRotation());
		// The item's centre uses its scaled size. Example: Left 100, width 200, scale 1 gives
		// centre X 200.
		double CenterX = items[MediaIndex].Left + items[MediaIndex].GetItemWidth() * items[MediaIndex].GetScale() / 2.0;
		double CenterY = items[MediaIndex].Top + items[MediaIndex].GetItemHeight() * items[MediaIndex].GetScale() / 2.0;
		// The point lies right of the centre by half the item's scaled width plus half this slot's
		// scaled width. With the numbers above and this slot 60 wide at scale 1, that is X 330.
		double LeftMedPoint = items[MediaIndex].Left + items[MediaIndex].GetItemWidth() * items[MediaIndex].GetScale() + GetItemWidth() * GetScale() / 2.0;
		double TopMedPoint = CenterY;
		// This slot's angle is 180 more than the one used for the shadow below, so the two
		// placements get opposite angles around the same centre.
		System.Windows.Point ShadowPosition = DrawingHelpers.RotatePoint(LeftMedPoint, TopMedPoint, CenterX, CenterY, GetRotation() + 180.0);
		// Converts the returned point, which is where this slot's centre should go, into a
		// top-left position.
		Left = ShadowPosition.X - GetItemWidth() * GetScale() / 2.0;
		Top = ShadowPosition.Y - GetItemHeight() * GetScale() / 2.0;
		shadow.SetRotation(GetRotation());
		// Same offset as above but using the shadow's own scaled width.
		double LeftShadowPoint = items[MediaIndex].Left + items[MediaIndex].GetItemWidth() * items[MediaIndex].GetScale() + shadow.GetItemWidth() * shadow.GetScale() / 2.0;
		TopMedPoint = CenterY;
		System.Windows.Point ShadowPosition2 = DrawingHelpers.RotatePoint(LeftShadowPoint, TopMedPoint, CenterX, CenterY, GetRotation());
		// The shadow is added to the canvas on the first tick only, once it has no parent yet.
		if (shadow.Parent == null)
		{
			AnimationCanvas.Children.Add(shadow);
		}
		shadow.Left = ShadowPosition2.X - shadow.GetItemWidth() * shadow.GetScale() / 2.0;
		shadow.Top = ShadowPosition2.Y - shadow.GetItemHeight() * shadow.GetScale() / 2.0;
		VisibilityHelper.Refresh(shadow);
		// The index wraps after the last item. Handlers are called after the wrap, with the action
		// captured before the move.
		MediaIndex++;
		if (MediaIndex == items.Count)
		{
			MediaIndex = 0;
		}
		if (OnStepChanged != null)
		{
			OnStepChanged(CurrentAction);
		}
	}
}

public class TextPanel : ContentPanel2
{
	/// <summary>
	/// When there are several entries, only one of these two areas is refreshed per load, chosen by
	/// IsExpando.
	/// </summary>
	public TextArea upperText = new TextArea();

	public TextArea lowerText = new TextArea();

	public TextPanel()
	{
		CardType = Card.tvg;
		AttachContent(VisualMedia);
		VisualMedia.Children.Add(upperText);
		VisualMedia.Children.Add(lowerText);
		// NaN height lets each text area size itself to its content.
		upperText.Height = double.NaN;
		lowerText.Height = double.NaN;
		MediaPresenter.SetTextElements(upperText, lowerText);
	}

	/// <summary>
	/// LockedItem and MediaType 2 entries are used as literal text. Any other entry is read whole
	/// as a file path, and a missing file yields a localized placeholder.
	/// </summary>
	private string GetExpandoText(int Index)
	{
		if (this is LockedItem || MediaType == 2)
		{
			return MediaExpandos[Index];
		}
		if (System.IO.File.Exists(MediaExpandos[Index]))
		{
			return System.IO.File.ReadAllText(MediaExpandos[Index]);
		}
		return LocalizationHelper.GetString(10006);
	}

	/// <summary>
	/// Text is cleared before the base unload.
	/// </summary>
	public override void Unload()
	{
		upperText.Text = string.Empty;
		lowerText.Text = string.Empty;
		base.Unload();
	}

	/// <summary>
	/// Skipped while ModDoingEvent is set. Otherwise it rebuilds MediaExpandos, fills the text
	/// areas, then lays them out before the base load runs.
	/// </summary>
	public override void LoadMedia()
	{
		if (AppConfig.ModDoingEvent)
		{
			return;
		}
		MediaPresenter.Clear();
		MediaExpandos.Clear();
		int Index;
		if (this is LockedItem)
		{
			// Entries count down from the entry count; for example, 3 gives "3", "2" and "1", and
			// 0 or less gives no entries.
			for (int Counter = GetEntryCount(); Counter > 0; Counter--)
			{
				MediaExpandos.Add(Counter.ToString());
			}
		}
		else if (MediaType == 0 || MediaType == 3)
		{
			// MediaType 3 searches AplicationData instead of the working path. Both search only
			// the top folder, with the pattern built from table and localized strings.
			string SelectedDir = AppConfig.GetWorkingFilePath();
			if (MediaType == 3)
			{
				SelectedDir = AplicationData;
			}
			string[] SelectedFolder = AppConfig.FindFiles(SelectedDir, StringTable.Get(-2080723145) + LocalizationHelper.GetString(871) + StringTable.Get(-2080731777), SearchOption.TopDirectoryOnly, 0);
			for (Index = 0; Index < SelectedFolder.Length; Index++)
			{
				MediaExpandos.Add(SelectedFolder[Index]);
			}
		}
		else
		{
			for (Index = 0; Index < SpecificFiles.Count; Index++)
			{
				MediaExpandos.Add(SpecificFiles[Index]);
			}
		}
		if (this is LockedItem)
		{
			// LockedItem restarts at index 0. With several entries, CalculateMediaIndex still runs
			// afterwards.
			ActiveMediaIndex = 0;
		}
		// No entries puts the empty text in both areas. A single entry puts the same text in both.
		if (MediaExpandos.Count == 0)
		{
			upperText.Text = AppConfig.EmptyText;
			lowerText.Text = AppConfig.EmptyText;
		}
		else if (MediaExpandos.Count == 1)
		{
			upperText.Text = GetExpandoText(0);
			lowerText.Text = GetExpandoText(0);
		}
		else
		{
			CalculateMediaIndex();
			if (IsExpando)
			{
				upperText.Text = GetExpandoText(ActiveMediaIndex);
			}
			else
			{
				lowerText.Text = GetExpandoText(ActiveMediaIndex);
			}
		}
		LayoutTexts();
		base.LoadMedia();
	}

	public override void SetPadding(double TheValue)
	{
		base.SetPadding(TheValue);
		LayoutTexts();
	}

	public override void SetItemWidth(double TheValue)
	{
		base.SetItemWidth(TheValue);
		// Both areas take the item height, not the width, as their reference height before layout
		// reruns.
		upperText.ReferenceHeight = GetItemHeight();
		lowerText.ReferenceHeight = GetItemHeight();
		LayoutTexts();
	}

	/// <summary>
	/// Insets both areas and the presenter by padding, plus border thickness when the border shows.
	/// Example: width 300, border 2 and padding 10 give 276, or 280 without a border.
	/// </summary>
	public void LayoutTexts()
	{
		if (AppConfig.ModDoingEvent)
		{
			return;
		}
		if (GetShowBorder())
		{
			upperText.Width = Width - (GetBorderThickness() + GetPadding()) * 2.0;
			upperText.BorderOffset = GetBorderThickness();
		}
		else
		{
			upperText.Width = Width - GetPadding() * 2.0;
			upperText.BorderOffset = 0.0;
		}
		upperText.Margin = Margin;
		upperText.RefreshLayout();
		// The lower area copies the upper area's computed width and offset, so both stay
		// identical.
		lowerText.Width = upperText.Width;
		lowerText.BorderOffset = upperText.BorderOffset;
		lowerText.Margin = Margin;
		lowerText.RefreshLayout();
		if (GetShowBorder())
		{
			MediaPresenter.SetWidth(Width - (GetBorderThickness() + GetPadding()) * 2.0);
			MediaPresenter.SetHeight(Height - (GetBorderThickness() + GetPadding()) * 2.0);
		}
		else
		{
			MediaPresenter.SetWidth(Width - GetPadding() * 2.0);
			MediaPresenter.SetHeight(Height - GetPadding() * 2.0);
		}
	}

	public override void SetTextAlignment(int TheValue)
	{
		base.SetTextAlignment(TheValue);
		upperText.Alignment = TheValue;
		lowerText.Alignment = TheValue;
		LayoutTexts();
	}

	public override void SetBorderThickness(double TheValue)
	{
		base.SetBorderThickness(TheValue);
		LayoutTexts();
	}

	public override void SetFontFamily(string TheValue)
	{
		base.SetFontFamily(TheValue);
		upperText.FontFamily = new System.Windows.Media.FontFamily(TheValue);
		lowerText.FontFamily = new System.Windows.Media.FontFamily(TheValue);
		LayoutTexts();
	}

	public override void SetBold(bool TheValue)
	{
		base.SetBold(TheValue);
		if (TheValue)
		{
			upperText.FontWeight = System.Windows.FontWeights.Bold;
			lowerText.FontWeight = System.Windows.FontWeights.Bold;
		}
		else
		{
			upperText.FontWeight = System.Windows.FontWeights.Normal;
			lowerText.FontWeight = System.Windows.FontWeights.Normal;
		}
		LayoutTexts();
	}

	public override void SetItalic(bool TheValue)
	{
		base.SetItalic(TheValue);
		if (TheValue)
		{
			upperText.FontStyle = System.Windows.FontStyles.Italic;
			lowerText.FontStyle = System.Windows.FontStyles.Italic;
		}
		else
		{
			upperText.FontStyle = System.Windows.FontStyles.Normal;
			lowerText.FontStyle = System.Windows.FontStyles.Normal;
		}
		LayoutTexts();
	}

	public override void SetFontSize(double TheValue)
	{
		base.SetFontSize(TheValue);
		upperText.FontSize = TheValue;
		lowerText.FontSize = TheValue;
		LayoutTexts();
	}

	public override void SetLineSpacing(double TheValue)
	{
		base.SetLineSpacing(TheValue);
		LayoutTexts();
	}

	/// <summary>
	/// Both areas share the one brush from GetForegroundBrush. Every colour, outline, image and
	/// gradient setter routes through here.
	/// </summary>
	private void UpdateForeground()
	{
		upperText.Foreground = GetForegroundBrush();
		lowerText.Foreground = upperText.Foreground;
	}

	public override void SetColorMode(int TheValue)
	{
		base.SetColorMode(TheValue);
		UpdateForeground();
	}

	public override void SetForegroundColor(System.Windows.Media.Color TheValue)
	{
		base.SetForegroundColor(TheValue);
		UpdateForeground();
	}

	public override void SetOutlineColor(System.Windows.Media.Color TheValue)
	{
		base.SetOutlineColor(TheValue);
		UpdateForeground();
	}

	public override void SetForegroundImage(string TheValue)
	{
		base.SetForegroundImage(TheValue);
		UpdateForeground();
	}

	public override void SetGradientType(int TheValue)
	{
		base.SetGradientType(TheValue);
		UpdateForeground();
	}

	public override void SetGradientAngle(int TheValue)
	{
		base.SetGradientAngle(TheValue);
		UpdateForeground();
	}

	/// <summary>
	/// Adds the font family to the base name, so different fonts give different names.
	/// </summary>
	public override string GetMediaFileName()
	{
		return base.GetMediaFileName() + GetFontFamily();
	}

	public override void SetMediaUri(string SourceUriFile, string MediaFile)
	{
		// When IsMediaFile is true, the base SetMediaUri is skipped entirely.
		if (IsMediaFile(SourceUriFile, MediaFile))
		{
			return;
		}
		base.SetMediaUri(SourceUriFile, MediaFile);
	}

	public override void SetCursor(System.Windows.Input.Cursor TheValue)
	{
		// The cursor is also attached to both text areas.
		base.SetCursor(TheValue);
		AttachCursor(upperText, TheValue);
		AttachCursor(lowerText, TheValue);
	}

	/// <summary>
	/// The base defaults run first. The font size, bold and alignment setters after them each rerun
	/// LayoutTexts.
	/// </summary>
	public override void SetDefaults()
	{
		base.SetDefaults();
		SetFontSize(24.0);
		SetBold(true);
		IsScalable = true;
		SetTextAlignment(4);
		upperText.RefreshLayout();
		lowerText.RefreshLayout();
		IsFullScreen = false;
		MediaPresenter.Refresh();
	}

	/// <summary>
	/// The text update sits between BeginTransition and EndTransition. With an empty list only the
	/// transition calls run.
	/// </summary>
	public override void LoadMediaSource(object Sender, EventArgs EventArguments)
	{
		base.LoadMediaSource(Sender, EventArguments);
		BeginTransition();
		if (MediaExpandos.Count > 0)
		{
			if (IsExpando)
			{
				upperText.Text = GetExpandoText(ActiveMediaIndex);
			}
			else
			{
				lowerText.Text = GetExpandoText(ActiveMediaIndex);
			}
			LayoutTexts();
		}
		EndTransition();
	}
}
