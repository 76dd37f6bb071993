using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit;

namespace App.Controls
{
	public sealed partial class MainWindow : Window, IComponentConnector
	{
		private string GetStatusText()
		{
			InkOverlay.ClearCanvas();
			FaceOverlay.ClearOverlays(false);
			if (AppConfig.CaptureIndex < AppConfig.PhotoCount)
			{
				if (AppConfig.bdz == 2)
				{
					return StringTable.Get(-2080723352);
				}
				if (AppConfig.bec == 2)
				{
					return StringTable.Get(-2080723391);
				}
				if (this.IsVideoReady())
				{
					return StringTable.Get(-2080723413);
				}
				if (this.IsAudioReady())
				{
					if (AppConfig.CaptureIndex > 0 && AppConfig.TemplateAfterSticker)
					{
						return StringTable.Get(-2080723249);
					}
					return StringTable.Get(-2080723429);
				}
				else
				{
					return StringTable.Get(-2080723249);
				}
			}
			else
			{
				this.ActionPending = false;
				AppConfig.Display1.Execute();
				AppConfig.Display2.Execute();
				AppConfig.Display3.Execute();
				if (AppConfig.bgi == 1 || AppConfig.ActivityBTrimEnabled || AppConfig.ActivityBSpeedEnabled || AppConfig.ActivityBSoundEnabled || AppConfig.bgj)
				{
					if (AppConfig.ActivityBTrimEnabled || AppConfig.ActivityBSoundEnabled || AppConfig.ActivityBSpeedEnabled)
					{
						AppConfig.VideoPath = AppConfig.GetWorkingFilePath() + this.BuildFileName(LocalizationHelper.GetString(852), 0) + AppConfig.ImageExtension;
						this.LogEntry(AppConfig.VideoPath);
					}
					else
					{
						AppConfig.VideoPath = AppConfig.PrintFilePath;
					}
					int dpi = 96;
					if (AppConfig.PrintQuality == 1)
					{
						dpi = 150;
					}
					else if (AppConfig.PrintQuality == 2)
					{
						dpi = 300;
					}
					this.RenderSceneToImage(this.PreviewImage);
					VisibilityHelper.Show(this.PreviewImage);
					Canvas.SetLeft(this.PreviewScroller, 20000.0);
					this.SavePage(StringTable.Get(-2080724720), AppConfig.VideoPath, dpi, false);
					this.PreviewImage.Source = null;
					Canvas.SetLeft(this.PreviewScroller, 0.0);
					AppConfig.RegisterFile(AppConfig.VideoPath, 3);
				}
				if (AppConfig.beo == 1 || AppConfig.beo == 3)
				{
					this.firstPass = (AppConfig.bgi == 1);
					this.completionFlag = true;
					if (AppConfig.bgj || AppConfig.ber)
					{
						this.fallbackState = StringTable.Get(-2080724502);
					}
					if (!AppConfig.AskEmail && (ReportMailer.IncludeDefaultRecipient || ReportMailer.RecipientList == string.Empty))
					{
						return StringTable.Get(-2080724556);
					}
					return StringTable.Get(-2080724568);
				}
				else
				{
					if (AppConfig.bgi == 1)
					{
						return StringTable.Get(-2080724703);
					}
					if (AppConfig.ber || AppConfig.bgj)
					{
						return StringTable.Get(-2080724502);
					}
					if (AppConfig.bgo)
					{
						return StringTable.Get(-2080724585);
					}
					return StringTable.Get(-2080720761);
				}
			}
		}

		private string AdvanceToNextFile()
		{
			if ((AppConfig.bbv[8] == StringTable.Get(-2080720740) && AppConfig.axf + 1 == AppConfig.Steps.Count) || AppConfig.bbv[8] == StringTable.Get(-2080724926))
			{
				if (AppConfig.bgo)
				{
					return StringTable.Get(-2080724585);
				}
				return StringTable.Get(-2080720761);
			}
			else
			{
				File.Delete(AppConfig.AnswerFile);
				AppConfig.VideoFile = string.Empty;
				AppConfig.aya = string.Empty;
				AppConfig.StepDepth++;
				this.previousIndex = AppConfig.axf;
				if (AppConfig.bbv[8] == StringTable.Get(-2080720740))
				{
					AppConfig.axf++;
				}
				else
				{
					AppConfig.axf = AppConfig.fxt(AppConfig.bbv[8]);
				}
				AppConfig.bnj();
				return StringTable.Get(-2080723445);
			}
		}

		private void ResetSkipCheck(object sender, RoutedEventArgs e)
		{
			this.SkipCheck.IsChecked = new bool?(false);
		}

		private void OnClearButtonClick(object sender, RoutedEventArgs e)
		{
			this.CloseWindow(null, null);
		}

		private void OnFirstCommandClick(object sender, RoutedEventArgs e)
		{
			AppConfig.ShowHelp(9005);
		}

		private void OnSecondCommandClick(object sender, RoutedEventArgs e)
		{
			AppConfig.ShowHelp(9006);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (this.componentLoaded)
			{
				return;
			}
			this.componentLoaded = true;
			Uri uriResource = new Uri(StringTable.Get(-2080720025), UriKind.Relative);
			Application.LoadComponent(this, uriResource);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal Delegate CreateDelegateFor(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				((MainWindow)target).PreviewKeyDown += this.HandleKey;
				((MainWindow)target).PreviewKeyUp += this.HandleKeyDown;
				((MainWindow)target).Closing += this.OnClosingGuard;
				((MainWindow)target).Loaded += this.ShowHostWindow;
				((MainWindow)target).StateChanged += this.OnStateChanged;
				return;
			case 2:
				this.mainCanvas = (Canvas)target;
				return;
			case 3:
				this.PreviewImage = (Image)target;
				return;
			case 4:
				this.PreviewScroller = (ScrollViewer)target;
				return;
			case 5:
				this.PreviewCanvas = (Canvas)target;
				this.PreviewCanvas.MouseWheel += this.OnZoomWheel;
				return;
			case 6:
				this.LeftCanvas = (Canvas)target;
				return;
			case 7:
				this.BrowseButton = (Button)target;
				this.BrowseButton.Click += this.ShowSizedPreview;
				return;
			case 8:
				this.ScaleUpDown = (DecimalUpDown)target;
				DecimalUpDown obj = this.ScaleUpDown;
				obj.ValueChanged += this.OnSelectedVersionChanged;
				return;
			case 9:
				this.ScaleLabel = (Label)target;
				return;
			case 10:
				this.ClearButton = (Button)target;
				this.ClearButton.Click += this.CloseWindow;
				return;
			case 11:
				this.DragLabel = (Label)target;
				this.DragLabel.MouseDown += this.OnDragStartRequested;
				this.DragLabel.MouseMove += this.OnCanvasMouseMove2;
				this.DragLabel.MouseUp += this.OnDragReleased;
				return;
			case 12:
				this.OptionCheckA = (CheckBox)target;
				this.OptionCheckA.Unchecked += this.HideGroupPanel;
				this.OptionCheckA.Checked += this.ShowGroupPanel;
				return;
			case 13:
				this.SkipCheck = (CheckBox)target;
				this.SkipCheck.Checked += this.ShowOptionPanel;
				this.SkipCheck.Unchecked += this.HideOptionPanel;
				return;
			case 14:
				this.InfoLabel = (Label)target;
				return;
			case 15:
				this.ActionButtonA = (Button)target;
				this.ActionButtonA.Click += this.GoPrevious;
				return;
			case 16:
				this.ActionButtonB = (Button)target;
				this.ActionButtonB.Click += this.GoNext;
				return;
			case 17:
				this.HeaderLabel = (Label)target;
				return;
			case 18:
				this.ModeRadioA = (RadioButton)target;
				this.ModeRadioA.Click += this.OnFirstCategory;
				return;
			case 19:
				this.ModeRadioB = (RadioButton)target;
				this.ModeRadioB.Click += this.OnSecondCategory;
				return;
			case 20:
				this.ModeRadioC = (RadioButton)target;
				this.ModeRadioC.Click += this.OnThirdCategory;
				return;
			case 21:
				this.ModeRadioD = (RadioButton)target;
				this.ModeRadioD.Click += this.OnFourthCategory;
				return;
			case 22:
				this.LeftListBox = (ListBox)target;
				this.LeftListBox.SelectionChanged += this.OnMenuSelectionChanged;
				this.LeftListBox.MouseRightButtonUp += this.RenameSelectedEntry;
				return;
			case 23:
				this.RightListBox = (ListBox)target;
				this.RightListBox.SelectionChanged += this.OnMenuSelectionChanged;
				this.RightListBox.MouseRightButtonUp += this.RenameSelectedEntry;
				return;
			case 24:
				this.ThumbnailList = (NumericUpDown)target;
				return;
			case 25:
				this.SaveButton = (Button)target;
				this.SaveButton.Click += this.MoveItemUp;
				return;
			case 26:
				this.PrintButton = (Button)target;
				this.PrintButton.Click += this.MoveItemDown;
				return;
			case 27:
				this.CloseButton = (Button)target;
				this.CloseButton.Click += this.RemoveMarked;
				return;
			case 28:
				this.NextPageButton = (Button)target;
				this.NextPageButton.Click += this.SaveAndRefresh;
				return;
			case 29:
				this.PrevPageButton = (Button)target;
				this.PrevPageButton.Click += this.SaveShortcut;
				return;
			case 30:
				this.FirstPageButton = (Button)target;
				this.FirstPageButton.Click += this.ReloadShortcut;
				return;
			case 31:
				this.LastPageButton = (Button)target;
				this.LastPageButton.Click += this.EditLayoutTemplate;
				return;
			case 32:
				this.ExitButton = (Button)target;
				this.ExitButton.Click += this.OnClearButtonClick;
				return;
			case 33:
				this.HelpButton = (Button)target;
				this.HelpButton.Click += this.OnFirstCommandClick;
				return;
			case 34:
				this.OptionsCanvas = (Canvas)target;
				return;
			case 35:
				this.ModeRadioE = (RadioButton)target;
				this.ModeRadioE.Click += this.TurnOnOptionX;
				return;
			case 36:
				this.ModeRadioF = (RadioButton)target;
				this.ModeRadioF.Click += this.TurnOffOptionX;
				return;
			case 37:
				this.OptionCheckB = (CheckBox)target;
				this.OptionCheckB.Checked += this.ShowPreviewGroup;
				this.OptionCheckB.Unchecked += this.HidePreviewGroup;
				return;
			case 38:
				this.OptionCheckC = (CheckBox)target;
				this.OptionCheckC.Checked += this.ApplyLockOnCheck;
				this.OptionCheckC.Unchecked += this.ClearLockFlag;
				return;
			case 39:
				this.OptionCheckD = (CheckBox)target;
				return;
			case 40:
				this.OptionCheckE = (CheckBox)target;
				return;
			case 41:
				this.ApplyButton = (Button)target;
				this.ApplyButton.Click += this.OnSaveClick;
				return;
			case 42:
				this.CancelButton = (Button)target;
				this.CancelButton.Click += this.OnExportClick;
				return;
			case 43:
				this.QueueListBox = (ListBox)target;
				this.QueueListBox.SelectionChanged += this.OnMenuSelectionChanged;
				this.QueueListBox.MouseRightButtonUp += this.RenameSelectedEntry;
				return;
			case 44:
				this.HistoryListBox = (ListBox)target;
				this.HistoryListBox.SelectionChanged += this.OnMenuSelectionChanged;
				this.HistoryListBox.MouseRightButtonUp += this.RenameSelectedEntry;
				return;
			case 45:
				this.FooterCanvas = (Canvas)target;
				return;
			case 46:
				this.FooterLabel = (Label)target;
				this.FooterLabel.MouseDown += this.StartDragFromList;
				this.FooterLabel.MouseMove += this.HandleListMouseMove;
				this.FooterLabel.MouseUp += this.HandleCanvasMouseDown;
				return;
			case 47:
				this.RotateLeftButton = (Button)target;
				this.RotateLeftButton.Click += this.OpenCenteredDialog;
				return;
			case 48:
				this.RotateRightButton = (Button)target;
				this.RotateRightButton.Click += this.OpenSmallDialog;
				return;
			case 49:
				this.FlipButton = (Button)target;
				this.FlipButton.Click += this.OpenWideDialog;
				return;
			case 50:
				this.ToolButton6 = (Button)target;
				this.ToolButton6.Click += this.OpenTypedPanel;
				return;
			case 51:
				this.ToolButton15 = (Button)target;
				this.ToolButton15.Click += this.OpenSquareDialog;
				return;
			case 52:
				this.FitButton = (Button)target;
				this.FitButton.Click += this.OpenColoredPanel;
				return;
			case 53:
				this.CropButton = (Button)target;
				this.CropButton.Click += this.AddTextBox;
				return;
			case 54:
				this.UndoButton = (Button)target;
				this.UndoButton.Click += this.AddNewEntry;
				return;
			case 55:
				this.RedoButton = (Button)target;
				this.RedoButton.Click += this.OpenAltPanel;
				return;
			case 56:
				this.FirstButton = (Button)target;
				this.FirstButton.Click += this.ResetSkipCheck;
				return;
			case 57:
				this.LastButton = (Button)target;
				this.LastButton.Click += this.OnSecondCommandClick;
				return;
			case 58:
				this.PlayButton = (Button)target;
				this.PlayButton.Click += this.OpenPanelDialog;
				return;
			case 59:
				this.StopButton = (Button)target;
				this.StopButton.Click += this.AddPlaceholderBox;
				return;
			case 60:
				this.PauseButton = (Button)target;
				this.PauseButton.Click += this.AddFramePanel;
				return;
			case 61:
				this.RecordButton = (Button)target;
				this.RecordButton.Click += this.AddPanelTwo;
				return;
			case 62:
				this.MuteButton = (Button)target;
				this.MuteButton.Click += this.AddHeaderBar;
				return;
			case 63:
				this.ScanButton = (Button)target;
				this.ScanButton.Click += this.AddCircleShape;
				return;
			case 64:
				this.OcrButton = (Button)target;
				this.OcrButton.Click += this.AddBanner;
				return;
			case 65:
				this.SettingsButton = (Button)target;
				this.SettingsButton.Click += this.AddWideBox;
				return;
			case 66:
				this.MediaPlayer = (MediaElement)target;
				return;
			case 67:
				this.BottomCanvas = (Canvas)target;
				return;
			case 68:
				this.MediaLabel = (Label)target;
				this.MediaLabel.MouseDown += this.HandleSecondListMouseDown;
				this.MediaLabel.MouseMove += this.HandleSecondListMouseMove;
				this.MediaLabel.MouseUp += this.HandleBackCanvasMouseDown;
				return;
			case 69:
				this.MediaPlayButton = (Button)target;
				this.MediaPlayButton.Click += this.ClearPreviewChecked;
				return;
			case 70:
				this.MediaPauseButton = (Button)target;
				this.MediaPauseButton.Click += this.OpenHelpTopic;
				return;
			case 71:
				this.MediaStopButton = (Button)target;
				this.MediaStopButton.Click += this.ResetTabOne;
				return;
			case 72:
				this.MediaNextButton = (Button)target;
				this.MediaNextButton.Click += this.SetPageTwoHidden;
				return;
			case 73:
				this.MediaPrevButton = (Button)target;
				this.MediaPrevButton.Click += this.SetPageFourHidden;
				return;
			case 74:
				this.TimeLabel = (Label)target;
				return;
			case 75:
				this.ExportButton = (Button)target;
				this.ExportButton.Click += this.SetPageTwoVisible;
				return;
			case 76:
				this.ImportButton = (Button)target;
				this.ImportButton.Click += this.SetPageFourVisible;
				return;
			case 77:
				this.NameLabel = (Label)target;
				return;
			case 78:
				this.RenameButton = (Button)target;
				this.RenameButton.Click += this.SetPageThreeHidden;
				return;
			case 79:
				this.SizeLabel = (Label)target;
				return;
			case 80:
				this.DeleteButton = (Button)target;
				this.DeleteButton.Click += this.SetPageThreeVisible;
				return;
			case 81:
				this.DateLabel = (Label)target;
				return;
			case 82:
				this.CopyButton = (Button)target;
				this.CopyButton.Click += this.ShowHelpMessage;
				return;
			case 83:
				this.MoveButton = (Button)target;
				this.MoveButton.Click += this.SetPageFiveHidden;
				return;
			case 84:
				this.OpenButton = (Button)target;
				this.OpenButton.Click += this.SetPageFiveVisible;
				return;
			case 85:
				this.PathLabel = (Label)target;
				return;
			case 86:
				this.ShowHiddenCheck = (CheckBox)target;
				this.ShowHiddenCheck.Checked += this.EnablePrimaryFlag;
				this.ShowHiddenCheck.Unchecked += this.DisablePrimaryFlag;
				return;
			case 87:
				this.CountLabel = (Label)target;
				return;
			case 88:
				this.AutoSaveCheck = (CheckBox)target;
				this.AutoSaveCheck.Unchecked += this.ClearSecondaryFlag;
				this.AutoSaveCheck.Checked += this.SetSecondaryFlag;
				return;
			case 89:
				this.ConfirmCheck = (CheckBox)target;
				this.ConfirmCheck.Unchecked += this.ClearTertiaryFlag;
				this.ConfirmCheck.Checked += this.SetTertiaryFlag;
				return;
			default:
				this.componentLoaded = true;
				return;
			}
		}

		private void AdvanceWhenStateTwo()
		{
			if (this.PageProcessor.GetBackgroundAlignment() == Alignment.DSC && !this.autoAdvance)
			{
				this.CurrentKind = ActionCode.Next;
				this.HandleCommand(false);
			}
		}

		private void AdvanceWhenStateSix()
		{
			if (this.PageProcessor.GetBackgroundAlignment() == Alignment.MOV && !this.autoAdvance)
			{
				this.CurrentKind = ActionCode.Next;
				this.HandleCommand(false);
			}
		}

		private void AdvanceWhenStateFour()
		{
			if (this.PageProcessor.GetBackgroundAlignment() == Alignment.GIF && !this.autoAdvance)
			{
				this.CurrentKind = ActionCode.Next;
				this.HandleCommand(false);
			}
		}

		private void CopyFileWithLog()
		{
			string sourceFile = AppConfig.VideoFile;
			if (AppConfig.bfl != AppConfig.GetWorkingFilePath())
			{
				AppConfig.TryCopyFile(sourceFile, AppConfig.bfl + Path.GetFileName(sourceFile), true);
				if (AppConfig.bfn)
				{
					AppConfig.DeleteFile(sourceFile);
				}
				string logFile = AppConfig.TempFolder + Path.GetFileName(Path.GetTempFileName());
				using (StreamWriter writer = File.AppendText(logFile))
				{
					writer.WriteLine(System.DateTime.Now.ToString(StringTable.Get(-2080718881)));
					writer.WriteLine(System.DateTime.Now.ToString(StringTable.Get(-2080718905)));
					writer.WriteLine(AppConfig.UserName);
					writer.WriteLine(AppConfig.UserId);
					writer.WriteLine(AppConfig.UserEmail);
					writer.WriteLine(Path.GetFileName(sourceFile));
				}
				AppConfig.TryCopyFile(logFile, AppConfig.bfl + Path.GetFileName(logFile), true);
			}
			this.forceTick = false;
		}

		private void ProcessFileConversion()
		{
			string outputFile = AppConfig.VideoFile;
			if (AppConfig.VideoConversionMode == 1 || AppConfig.VideoConversionMode == 2)
			{
				if (VideoConverter2.EnsureFfmpegAvailable(0, true))
				{
					VideoConverter2 converter = new VideoConverter2();
					string extension = StringTable.Get(-2080720075);
					if (AppConfig.VideoConversionMode == 2)
					{
						extension = StringTable.Get(-2080720065);
					}
					string convertedFile = Path.GetDirectoryName(outputFile) + StringTable.Get(-2080723137) + Path.GetFileNameWithoutExtension(outputFile) + StringTable.Get(-2080723626) + extension;
					converter.ConvertAtFrameRate(outputFile, convertedFile, extension, false, AppConfig.bfu, AppConfig.bfv, AppConfig.bfw);
					if (converter.Succeeded)
					{
						AppConfig.aya = outputFile;
						outputFile = convertedFile;
					}
				}
			}
			else if (AppConfig.VideoConversionMode == 3 && VideoConverter2.EnsureFfmpegAvailable(1, true))
			{
				string resizedFile = Path.GetDirectoryName(outputFile) + StringTable.Get(-2080723137) + Path.GetFileNameWithoutExtension(outputFile) + StringTable.Get(-2080725317);
				int width = AppConfig.bfu;
				int height = AppConfig.bfv;
				if (width == 0)
				{
					width = AppConfig.fwi();
				}
				if (height == 0)
				{
					height = AppConfig.fwm();
				}
				ProcessRunner.RunProcess(outputFile, resizedFile, width, height, AppConfig.bfw, true);
				if (ProcessRunner.OutputReady)
				{
					AppConfig.aya = outputFile;
					outputFile = resizedFile;
				}
			}
			AppConfig.RegisterFile(outputFile, 4);
			if (AppConfig.RecordingFolderWarning)
			{
				AppConfig.TryCopyFile(outputFile, AppConfig.GetWorkingFilePath() + Path.GetFileName(outputFile), true);
			}
			this.conversionDone = true;
			this.forceTick = false;
			if (!this.CanAutoSave())
			{
				AppConfig.VideoFile = outputFile;
			}
		}
	}
}
