/*
 * Routes each command from the kiosk's main window (CurrentKind, sometimes replaced by
 * pendingKind, LastNumberKind or LastAnswerKind) to an action or to the next screen. HandleCommand
 * first handles immediate actions, most of them gated by AppConfig.ConfirmAccess(3, true). It then
 * handles back navigation through five parallel history lists, shortcut screens, numbered answers
 * and input checks. Finally a state machine keyed on pendingSource, the screen the command came
 * from, picks nextState and opens it with OpenPage, or ends through ApplyNavigation. The private
 * helpers below compute follow-on states and share the fields nextState, pendingKind,
 * fallbackState and fallbackCommand with that state machine, so the order in which they run
 * decides which value is finally opened.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Printing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WMPLib;
using Xceed.Wpf.Toolkit;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
namespace App.Controls
{
	// 定义主窗体类
	public sealed partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {

		// 定义了一个公开的方法HandleCommand，该方法接收一个布尔值参数tryNavigate
		public void HandleCommand(bool tryNavigate)
		{
			// 如果autoAdvanceTimer的IsEnabled为true，则直接返回
			if (autoAdvanceTimer.IsEnabled)
			{
				// While autoAdvanceTimer runs, every command is dropped. The validation code below
				// starts this timer just before each ShowError, so repeated presses cannot
				// re-enter the dispatch during that pause.
				return;
			}
			// 否则执行以下操作
			ResetDragState();
			// Dragging and ink drawing are ended before any dispatch, so every branch below, early
			// returns included, starts with drawing off.
			InkOverlay.IsDrawing = false;
			// AddVideoAnswer runs for every command that gets past the timer guard, before
			// navigation is tried and before any branch is chosen.
			AddVideoAnswer();
			// 如果tryNavigate为真且TryNavigateNext()返回真，则直接返回
			if (tryNavigate && TryNavigateNext())
			{
				// With tryNavigate false, TryNavigateNext is never called because &&
				// short-circuits. With it true, the whole dispatch is skipped once TryNavigateNext
				// reports success.
				return;
			}
			// 声明index和i，isRedo初始为false
			int index, i;
			// index is reused for two code ranges further down: shortcut codes 30 to 39 and answer
			// codes 40 to 49. i is the counter of the editor-validation loop. isRedo is set from
			// CurrentKind only after any pending code has replaced it, and the state machine reads
			// it to pick the redo paths.
			bool isRedo = false;
			// 如果CurrentKind等于ActionCode.Reprint_Photos
			if (CurrentKind == ActionCode.Reprint_Photos)
			{
				// 调用SetTimersEnabled方法，传入false
				SetTimersEnabled(false);
				// 停止photoTimer
				photoTimer.Stop();
				// 停止pollTimer
				pollTimer.Stop();
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 创建一个PhotoDialog对象，参数为1，并显示出来
					PhotoDialog dialog = new PhotoDialog(1);
					// ShowDialog blocks until the dialog closes, so the timers turned off above
					// stay off for the dialog's whole lifetime. SetTimersEnabled(true) below runs
					// whether or not access was confirmed.
					dialog.ShowDialog();
				}
				// 调用SetTimersEnabled方法，传入true
				SetTimersEnabled(true);
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Minimize
			if (CurrentKind == ActionCode.Minimize)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用SetTimersEnabled方法，传入false
					SetTimersEnabled(false);
					// 将isMinimizedByUser设为真
					isMinimizedByUser = true;
					// 设置窗口状态为最小化
					WindowState = System.Windows.WindowState.Minimized;
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Home
			if (CurrentKind == ActionCode.Home)
			{
				// 调用ApplyNavigation方法
				ApplyNavigation();
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Stop
			if (CurrentKind == ActionCode.Stop)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用CloseWindow方法，传入null和null参数
					CloseWindow(null, null);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Exit
			if (CurrentKind == ActionCode.Exit)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 将AppConfig.ExitRequested设为真
					AppConfig.ExitRequested = true;
					// 调用CloseWindow方法，传入null和null参数
					CloseWindow(null, null);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.More
			if (CurrentKind == ActionCode.More)
			{
				// 如果currentPage不为空
				if (currentPage != null)
				{
					// 调用ShowMore方法，传入PageProcessor.IsLocked和currentPage是否为BannerItem
					currentPage.ShowMore(PageProcessor.IsLocked, currentPage is BannerItem);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Previous
			if (CurrentKind == ActionCode.Previous)
			{
				// 如果currentPage不为空
				if (currentPage != null)
				{
					// 调用ShowPrevious方法，传入PageProcessor.IsLocked和currentPage是否为BannerItem
					currentPage.ShowPrevious(PageProcessor.IsLocked, currentPage is BannerItem);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Language
			if (CurrentKind == ActionCode.Language)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用SetLanguage方法，传入languageIndex
					AppConfig.SetLanguage(languageIndex);
					// 调用OpenPage方法，传入CurrentMode和false
					OpenPage(CurrentMode, false);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.SwitchRelays
			if (CurrentKind == ActionCode.SwitchRelays)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用WriteBitPattern方法，传入currentTag
					FtdiRelay.WriteBitPattern(currentTag);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.RunProgram或ActionCode.RunProgramMax或ActionCode.RunProgramHidden
			if (CurrentKind == ActionCode.RunProgram || CurrentKind == ActionCode.RunProgramMax || CurrentKind == ActionCode.RunProgramHidden)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用RunProgram方法，传入currentTag, CurrentKind == ActionCode.RunProgramMax, CurrentKind == ActionCode.RunProgramHidden
					AppConfig.RunProgram(currentTag, CurrentKind == ActionCode.RunProgramMax, CurrentKind == ActionCode.RunProgramHidden);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.PlayEvent
			if (CurrentKind == ActionCode.PlayEvent)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用RecordHistory方法
					RecordHistory();
					// 将AppConfig.CurrentEventFile添加到Entries列表中
					Entries.Add(AppConfig.CurrentEventFile);
					// 将pendingKind设为Nothing
					pendingKind = ActionCode.Nothing;
					// 调用LoadDocument方法，传入currentTag和空字符串
					LoadDocument(currentTag, string.Empty);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.ShowScreen
			if (CurrentKind == ActionCode.ShowScreen)
			{
				// 如果AppConfig.ConfirmAccess(3, true)返回真
				if (AppConfig.ConfirmAccess(3, true))
				{
					// 调用RecordHistory方法
					RecordHistory();
					// 将pendingKind设为Nothing
					pendingKind = ActionCode.Nothing;
					// 调用OpenPage方法，传入currentTag和false
					OpenPage(currentTag, false);
				}
				// 返回
				return;
			}
			// 如果PageProcessor.IsActive为真
			if (PageProcessor.IsActive)
			{
				// 如果PageProcessor.IsLocked为真
				if (PageProcessor.IsLocked)
				{
					// 如果CurrentKind等于0
					if (CurrentKind == 0)
					{
						// 返回
						return;
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723296) || CurrentMode == StringTable.Get(-2080723352) || CurrentMode == StringTable.Get(-2080723402) || CurrentMode == StringTable.Get(-2080723391))
				{
					// This applies only while the page processor is active and not locked, on the
					// four screens named here. A non-zero command is dropped unless itemClicked is
					// set, and a zero command falls through to the checks that follow.
					if (CurrentKind != 0 && !itemClicked)
					{
						return;
					}
				}
			}
			// 如果CurrentKind等于0且pendingKind等于0，返回
			if (CurrentKind == 0 && pendingKind == 0)
			{
				// A zero CurrentKind with a non-zero pendingKind still continues, because the
				// pending code replaces CurrentKind further down before the shortcut and
				// state-machine logic runs.
				return;
			}
			// 如果CurrentKind大于等于80且小于等于89
			if ((int)CurrentKind >= 80 && (int)CurrentKind <= 89)
			{
				// 将bisCount设为AppConfig.RepeatCounts[(int)CurrentKind - 80]
				bisCount = AppConfig.RepeatCounts[(int)CurrentKind - 80];
			}
			// 如果CurrentKind等于ActionCode.Next且LastNumberKind不等于0
			if (CurrentKind == ActionCode.Next && LastNumberKind != 0)
			{
				// 将CurrentKind设为LastNumberKind
				CurrentKind = LastNumberKind;
			}
			// 如果CurrentKind等于ActionCode.Next且LastAnswerKind不等于0
			if (CurrentKind == ActionCode.Next && LastAnswerKind != 0)
			{
				// 将CurrentKind设为LastAnswerKind
				CurrentKind = LastAnswerKind;
			}
			// 如果CurrentKind等于ActionCode.Next_Item
			if (CurrentKind == ActionCode.Next_Item)
			{
				// 调用SelectNext方法
				currentPage.SelectNext();
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Previous_Item
			if (CurrentKind == ActionCode.Previous_Item)
			{
				// 调用SelectPrevious方法
				currentPage.SelectPrevious();
				// 返回
				return;
			}
			// 调用ApplyValueToInputs方法，传入99
			ApplyValueToInputs(99);
			// 如果suppressNextTransition为真
			if (suppressNextTransition)
			{
				// 将suppressNextTransition设为假
				suppressNextTransition = false;
			}
			// 否则如果IsSpecialMode()返回真
			else if (IsSpecialMode())
			{
				// 如果inactivityTicks小于等于AppConfig.InactivityThreshold，返回
				if (inactivityTicks <= AppConfig.InactivityThreshold)
				{
					// In special mode a command is ignored until inactivityTicks rises above
					// AppConfig.InactivityThreshold. With a threshold of 5, a tick count of 5
					// returns here and 6 continues. A set suppressNextTransition skips this whole
					// block once and is cleared in doing so.
					return;
				}
				// 否则执行以下操作
				{
					// This is reached only past the inactivity threshold. Drag state and drawing
					// are reset again before the status or media work. The three triggers at the
					// end of this block run in both the ShowStatusAlways branch and the other
					// branch.
					ResetDragState();
				}
				// 将InkOverlay.IsDrawing设为假
				InkOverlay.IsDrawing = false;
				// 如果StatusManager.ShowStatusAlways为真
				if (StatusManager.ShowStatusAlways)
				{
					// 调用RestoreActivation方法
					RestoreActivation();
					// 将isCountingDown设为真
					isCountingDown = true;
					// 将progressTarget设为(progressValue + 1) * StatusManager.PollIntervalMs / 100
					progressTarget = (progressValue + 1) * StatusManager.PollIntervalMs / 100;
					// 将progressTicks设为0
					progressTicks = 0;
				}
				// 否则
				else
				{
					// 停止AppConfig.BackgroundPlayer
					AppConfig.BackgroundPlayer.Stop();
					// 调用InkOverlay.ClearCanvas方法
					InkOverlay.ClearCanvas();
					// 如果AppConfig.ConvertEnabled为真且AppConfig.ConvertFrameRate不等于0，则执行以下操作
					if (AppConfig.ConvertEnabled && AppConfig.ConvertFrameRate != 0d)
					{
						// Any exception from the ffmpeg check or the conversion is swallowed. A
						// failed conversion therefore never stops TriggerA, TriggerB and TriggerC
						// from running afterwards.
						try
						{
							// 如果VideoConverter2.EnsureFfmpegAvailable(0, false)为真，则执行以下操作
							if (VideoConverter2.EnsureFfmpegAvailable(0, false))
							{
								// 调用VideoConverter2.ConvertFileWithArgs(AppConfig.VideoFile, AppConfig.ConvertFrameRate.ToString())
								VideoConverter2.ConvertFileWithArgs(AppConfig.VideoFile, AppConfig.ConvertFrameRate.ToString());
							}
						}
						catch
						{
						}
					}
				}

				// 调用AppConfig.TriggerA.Execute()
				AppConfig.TriggerA.Execute();
				// 调用AppConfig.TriggerB.Execute()
				AppConfig.TriggerB.Execute();
				// 调用AppConfig.TriggerC.Execute()
				AppConfig.TriggerC.Execute();
			}
			// 如果CurrentKind等于ActionCode.Back且navigationNames的数量大于0，执行以下操作
			if (CurrentKind == ActionCode.Back && navigationNames.Count > 0)
			{
				// 将isBackNavigation设为真
				isBackNavigation = true;
				// 声明并初始化previousTag为navigationTags列表中的最后一个元素
				string previousTag = navigationTags[navigationTags.Count - 1];
				// 声明并初始化previousName为navigationNames列表中的最后一个元素
				string previousName = navigationNames[navigationNames.Count - 1];
				// 将AppConfig.PhotoIndex设为navigationIndexes列表中的最后一个元素
				AppConfig.PhotoIndex = navigationIndexes[navigationIndexes.Count - 1];
				// 将AppConfig.StepIndex设为navigationPositions列表中的最后一个元素
				AppConfig.StepIndex = navigationPositions[navigationPositions.Count - 1];
				// 将pendingKind设为navigationCommands列表中的最后一个元素
				pendingKind = navigationCommands[navigationCommands.Count - 1];
				// The history entry has already been read into locals and fields here; the five
				// lists are parallel stacks, so entry n of each describes the same earlier page.
				// On the step screen a back press also lowers StepDepth: depth 3 becomes 2 and
				// LoadStep reloads, keeping the StepIndex just restored.
				if (CurrentMode == StringTable.Get(-2080723445))
				{
					// 如果AppConfig.StepDepth大于1
					if (AppConfig.StepDepth > 1)
					{
						// 将AppConfig.StepDepth减1
						AppConfig.StepDepth--;
						// 调用AppConfig.LoadStep()
						AppConfig.LoadStep();
					}
					// 否则，将AppConfig.StepIndex设为0，将AppConfig.StepDepth设为1
					else
					{
						// At depth 1 the StepIndex restored from navigationPositions is
						// overwritten. Going back from the first depth therefore always lands on
						// step 0.
						AppConfig.StepIndex = 0;
						AppConfig.StepDepth = 1;
					}
				}
				// 从navigationTags列表中移除最后一个元素
				navigationTags.RemoveAt(navigationTags.Count - 1);
				// 从navigationNames列表中移除最后一个元素
				navigationNames.RemoveAt(navigationNames.Count - 1);
				// 从navigationIndexes列表中移除最后一个元素
				navigationIndexes.RemoveAt(navigationIndexes.Count - 1);
				// 从navigationPositions列表中移除最后一个元素
				navigationPositions.RemoveAt(navigationPositions.Count - 1);
				// 从navigationCommands列表中移除最后一个元素
				navigationCommands.RemoveAt(navigationCommands.Count - 1);
				// All five lists are already one entry shorter at this point. Returning to the
				// page named by StringTable.Get(-2080723343) also runs AdvanceState, which sets
				// nextState and may set CurrentKind, pendingKind and fallbackCommand through
				// ResolveMediaType, even though the page opened below is chosen from previousTag
				// and previousName.
				if (previousName == StringTable.Get(-2080723343))
				{
					// 调用AdvanceState()
					AdvanceState();
				}
				// 如果previousTag等于AppConfig.CurrentEventFile
				if (previousTag == AppConfig.CurrentEventFile)
				{
					// 调用OpenPage(previousName, false)
					OpenPage(previousName, false);
				}
				// 否则
				else
				{
					// 调用LoadDocument(previousTag, previousName)
					LoadDocument(previousTag, previousName);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Cancel
			if (CurrentKind == ActionCode.Cancel)
			{
				// 如果AppConfig.ConfirmCancel为真
				if (AppConfig.ConfirmCancel)
				{
					// 将CurrentMode赋值给savedState
					savedState = CurrentMode;
					// 调用OpenPage方法打开取消确认页面
					OpenPage(StringTable.Get(-2080724866), false);
				}
				// 否则
				else
				{
					// 调用ApplyNextAction方法
					ApplyNextAction();
				}
				// 返回
				return;
			}
			// This check runs before pendingKind is consumed, so a zero command can still leave
			// this screen through ApplyNextAction while a pending code stays set. The later check
			// on the same screen handles only Disagree, and only after the pending code has been
			// substituted.
			if (CurrentMode == StringTable.Get(-2080723009))
			{
				// 如果CurrentKind等于ActionCode.Disagree或者CurrentKind等于0
				if (CurrentKind == ActionCode.Disagree || CurrentKind == 0)
				{
					// 调用ApplyNextAction方法
					ApplyNextAction();
					// 返回
					return;
				}
			}
			// 如果pendingKind不等于0
			if (pendingKind != 0)
			{
				// 将CurrentKind设为pendingKind
				CurrentKind = pendingKind;
			}
			// 将pendingKind设为ActionCode.Nothing
			pendingKind = ActionCode.Nothing;
			// 将index设为(int)CurrentKind - 30
			index = (int)CurrentKind - 30;
			// 如果index大于等于0且小于10
			if (index >= 0 && index < 10)
			{
				// 调用RecordHistory方法
				RecordHistory();
				// 调用OpenPage方法，传入AppConfig.ShortcutScreens[index]和AppConfig.ShortcutFlags[index]
				OpenPage(AppConfig.ShortcutScreens[index], AppConfig.ShortcutFlags[index]);
				// 返回
				return;
			}
			// 将index设为(int)LastNumberKind - 40
			index = (int)LastNumberKind - 40;
			// 如果index大于等于0且小于10
			if (index >= 0 && index < 10)
			{
				// 调用AppendLog方法，记录本次回答
				AppendLog(System.DateTime.Now.ToString(StringTable.Get(-2080718881)) + AppConfig.Separator + System.DateTime.Now.ToString(StringTable.Get(-2080718905)) + AppConfig.Separator + AppConfig.UserName + AppConfig.Separator + AppConfig.UserId + AppConfig.Separator + AppConfig.UserEmail + AppConfig.Separator + AppConfig.SessionNumber + AppConfig.Separator + AppConfig.SessionInfo[1] + AppConfig.Separator + (index + 1) + AppConfig.Separator + AppConfig.AnswerTexts[index]);
				// 声明并初始化target，其值等于AppConfig.AnswerTargets[index]
				string target = AppConfig.AnswerTargets[index];
				// The answer comes from LastNumberKind, not CurrentKind: code 43 gives index 3 and
				// is logged as answer 4. Because && binds tighter than ||, the session ends when
				// the target is the StringTable.Get(-2080720740) value on the last step, or when
				// it is the StringTable.Get(-2080724926) value. With 5 steps and StepIndex 4, 4 +
				// 1 == 5 ends it.
				if (target == StringTable.Get(-2080720740) && AppConfig.StepIndex + 1 == AppConfig.Steps.Count || target == StringTable.Get(-2080724926))
				{
					// 如果AppConfig.ShowEndCredit为真
					if (AppConfig.ShowEndCredit)
					{
						// This is the same choice made for ending throughout the state machine
						// below: ShowEndCredit opens the page named by
						// StringTable.Get(-2080724585), and otherwise ApplyNavigation runs.
						OpenPage(StringTable.Get(-2080724585), false);
					}
					// 否则
					else
					{
						// 调用ApplyNavigation方法
						ApplyNavigation();
					}
				}
				// 否则
				else
				{
					// 将AppConfig.StepDepth自增1
					AppConfig.StepDepth++;
					// 将AppConfig.StepIndex赋值给previousIndex
					previousIndex = AppConfig.StepIndex;
					// previousIndex keeps the step being left before StepIndex moves. The
					// StringTable.Get(-2080720740) target moves forward by one, and any other
					// target is looked up by name through FindStep.
					if (target == StringTable.Get(-2080720740))
					{
						// 将AppConfig.StepIndex自增1
						AppConfig.StepIndex++;
					}
					// 否则
					else
					{
						// 将AppConfig.FindStep(target)赋值给AppConfig.StepIndex
						AppConfig.StepIndex = AppConfig.FindStep(target);
					}
					// 调用AppConfig.LoadStep()
					AppConfig.LoadStep();
					// After LoadStep the step screen is reopened and shows the new step. StepDepth
					// was raised by one just before, so the back branch above can lower it again
					// on that screen.
					OpenPage(StringTable.Get(-2080723445), false);
				}
				// 返回
				return;
			}
			// 如果CurrentKind等于ActionCode.Redo
			if (CurrentKind == ActionCode.Redo)
			{
				// 将isRedo赋值为true
				isRedo = true;
			}
			// This screen is the one Cancel opens when ConfirmCancel is set. Yes runs
			// ApplyNextAction, and any other command returns to savedState.
			if (CurrentMode == StringTable.Get(-2080724866))
			{
				// 如果CurrentKind等于ActionCode.Yes
				if (CurrentKind == ActionCode.Yes)
				{
					// 调用ApplyNextAction()
					ApplyNextAction();
					// 返回
					return;
				}
				// 否则，调用OpenPage(savedState, false)
				else
				{
					// savedState holds CurrentMode from the moment Cancel was pressed. pendingKind
					// was already cleared above, so the page reopens without a pending code.
					OpenPage(savedState, false);
					// 返回
					return;
				}
			}
			// CurrentKind can be Disagree here only when a pending code replaced it, since the
			// earlier check on this screen already returned on a direct Disagree.
			if (CurrentMode == StringTable.Get(-2080723009))
			{
				// 如果CurrentKind等于ActionCode.Disagree
				if (CurrentKind == ActionCode.Disagree)
				{
					// 调用ApplyNextAction()
					ApplyNextAction();
					// 返回
					return;
				}
			}
			else if (CurrentMode == StringTable.Get(-2080723027) || CurrentMode == StringTable.Get(-2080723206) || CurrentMode == StringTable.Get(-2080723308) || CurrentMode == StringTable.Get(-2080724556))
			{
				// 如果CurrentKind等于ActionCode.Next或者CurrentKind等于ActionCode.OK
				if (CurrentKind == ActionCode.Next || CurrentKind == ActionCode.OK)
				{
					// 循环遍历elementCount
					for (i = 0; i < elementCount; i++)
					{
						// 如果elements[i]是一个EditorItem对象
						if (elements[i] is EditorItem)
						{
							// 将elements[i]转换为EditorItem类型
							EditorItem editor = (EditorItem)elements[i];
							// 如果editor可见
							if (editor.IsVisible)
							{
								// 调用editor的CommitText方法
								editor.CommitText();
								// 将GetText方法返回的字符串修剪
								string text = (editor.GetText()).Trim();
								// 如果text等于空
								if (text == string.Empty)
								{
									// 如果elements[i].Kind等于ElementKind.NameField
									if (elements[i].Kind == ElementKind.NameField)
									{
										// 如果AppConfig.NameRequired为真
										if (AppConfig.NameRequired)
										{
											// 启动autoAdvanceTimer
											autoAdvanceTimer.Start();
											// 调用editor的ShowError方法
											editor.ShowError();
											// 返回
											return;
										}
									}
									// 如果elements[i].Kind等于ElementKind.IdField
									else if (elements[i].Kind == ElementKind.IdField)
									{
										// 如果AppConfig.IdRequired为真
										if (AppConfig.IdRequired)
										{
											// 启动autoAdvanceTimer
											autoAdvanceTimer.Start();
											// 调用editor的ShowError方法
											editor.ShowError();
											// 返回
											return;
										}
									}
									// 否则，如果elements[i].Kind不等于ElementKind.EmailField
									else if (elements[i].Kind != ElementKind.EmailField)
									{
										// 启动autoAdvanceTimer
										autoAdvanceTimer.Start();
										// 调用editor的ShowError方法
										editor.ShowError();
										// 返回
										return;
									}
								}
								// 如果elements[i].Kind等于ElementKind.EmailField
								if (elements[i].Kind == ElementKind.EmailField)
								{
									// Only visible EditorItem elements are checked, in element
									// order, and the first failure starts autoAdvanceTimer, shows
									// the error and ends the command. An empty field fails unless
									// it is a name or ID field whose requirement is off. An empty
									// email field skips that rule but still reaches this check,
									// which runs when ValidateEmail is set or on the screen named
									// by StringTable.Get(-2080724556).
									if (AppConfig.ValidateEmail || CurrentMode == StringTable.Get(-2080724556))
									{
										// 如果AppConfig.IsValidEmail(text)不为真
										if (!AppConfig.IsValidEmail(text))
										{
											// 启动autoAdvanceTimer
											autoAdvanceTimer.Start();
											// 调用editor的ShowError方法
											editor.ShowError();
											// 返回
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			else if (CurrentMode == StringTable.Get(-2080723343))
			{
				// 将CurrentKind赋值给AppConfig.MediaType
				AppConfig.MediaType = CurrentKind;
				// 如果CurrentKind等于ActionCode.Photo
				if (CurrentKind == ActionCode.Photo)
				{
					// 将showBackground赋值为true
					bool showBackground = true;
					// 如果StatusManager.ShowStatusOnStart为真
					if (StatusManager.ShowStatusOnStart)
					{
						// 将showBackground赋值为假
						showBackground = false;
					}
					// 如果showBackground为真
					if (showBackground)
					{
						// 播放AppConfig.BackgroundPlayer，并传入AppConfig.MediaType
						AppConfig.BackgroundPlayer.Play(StringTable.Get(-2080723249), AppConfig.MediaType);
						// 将ActionPending赋值为真
						ActionPending = true;
						// 调用UpdateVolumes()
						UpdateVolumes();
					}
				}
			}
			// pendingSource is the key of the state machine below. It keeps its earlier value
			// while the page processor is suspended, and also while the screen named by
			// StringTable.Get(-2080724866) is shown.
			if (!PageProcessor.IsSuspended && CurrentMode != StringTable.Get(-2080724866))
			{
				pendingSource = CurrentMode;
			}
			// With IdentityMode 2 the left list decides when the flow is finished. enabledCount
			// counts enabled items, and currentIndex is the last item whose translated content
			// matches CurrentMode, or 0 when none match. With four enabled items and the current
			// one at index 3, 3 == 4 - 1, so ApplyNavigation runs. If item 1 is disabled,
			// enabledCount is 3 and index 2 ends instead.
			if (AppConfig.IdentityMode == 2)
			{
				int enabledCount = 0;
				int currentIndex, j;
				System.Windows.Controls.ListBoxItem listItem;
				for (currentIndex = 0, j = 0; j < LeftListBox.Items.Count; j++)
				{
					listItem = (System.Windows.Controls.ListBoxItem)LeftListBox.Items[j];
					if (listItem.IsEnabled)
					{
						enabledCount++;
					}
					// The item content is translated through LocalizationHelper before the
					// comparison, so the match is made against CurrentMode in its translated form.
					if (CurrentMode == LocalizationHelper.GetTranslation(listItem.Content.ToString()))
					{
						currentIndex = j;
					}
				}
				if (currentIndex == enabledCount - 1)
				{
					ApplyNavigation();
					return;
				}
			}
			{
				string randomTag;
				// A Redo skips the random pick. Otherwise, whenever PickRandomTag returns true,
				// the page it filled in opens instead of the computed next state.
				if (!isRedo)
				{
					randomTag = string.Empty;
					if (PickRandomTag(ref randomTag))
					{
						OpenPage(randomTag, false);
						return;
					}
				}
				// An empty pendingSource means no source screen was recorded, and the next state
				// is taken from GetSelectedLabel.
				if (pendingSource == string.Empty)
				{
					nextState = GetSelectedLabel();
				}
				else if (pendingSource == StringTable.Get(-2080723021))
				{
					// The identity screens follow a fixed order: the name screen when AskName is
					// set, then the ID screen when AskId() is true, then the IdentityMode 1
					// screen. Any screen that is not needed is skipped.
					if (AppConfig.AskName)
					{
						nextState = StringTable.Get(-2080723009);
					}
					else if (AppConfig.AskId())
					{
						nextState = StringTable.Get(-2080723027);
					}
					else if (AppConfig.IdentityMode == 1)
					{
						nextState = StringTable.Get(-2080723072);
					}
					else
					{
						// AdvanceState assigns nextState itself. It leads to the end screen when
						// there are no session steps, or otherwise into mode selection or the
						// first screen of the media type.
						AdvanceState();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723009))
				{
					if (AppConfig.AskId())
					{
						nextState = StringTable.Get(-2080723027);
					}
					else if (AppConfig.IdentityMode == 1)
					{
						nextState = StringTable.Get(-2080723072);
					}
					else
					{
						AdvanceState();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723027))
				{
					if (AppConfig.IdentityMode == 1)
					{
						nextState = StringTable.Get(-2080723072);
					}
					else
					{
						AdvanceState();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723343))
				{
					// GetInitialState also deletes or clears files, depending on the media type
					// that was just chosen on this screen.
					nextState = GetInitialState();
				}
				else if (pendingSource == StringTable.Get(-2080723402))
				{
					// The setup screens are checked in a fixed order: mode option 2, then quality
					// option 2, then IsVideoReady, then IsAudioReady. The first one that applies
					// is opened, and the karaoke screen is the fallback.
					if (AppConfig.VideoModeOption == 2)
					{
						nextState = StringTable.Get(-2080723352);
					}
					else if (AppConfig.VideoQualityOption == 2)
					{
						nextState = StringTable.Get(-2080723391);
					}
					else if (IsVideoReady())
					{
						nextState = StringTable.Get(-2080723413);
					}
					else if (IsAudioReady())
					{
						nextState = StringTable.Get(-2080723429);
					}
					else
					{
						nextState = StringTable.Get(-2080723238);
					}
				}
				else if (pendingSource == StringTable.Get(-2080723352))
				{
					// The Video block is followed by a separate if rather than else-if. For Video
					// the later Karaoke, Photo and Question tests are all false, so the Video
					// result stays.
					if (AppConfig.MediaType == ActionCode.Video)
					{
						if (AppConfig.VideoQualityOption == 2)
						{
							nextState = StringTable.Get(-2080723391);
						}
						else if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723225);
						}
					}
					if (AppConfig.MediaType == ActionCode.Karaoke)
					{
						if (AppConfig.VideoQualityOption == 2)
						{
							nextState = StringTable.Get(-2080723391);
						}
						else if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723238);
						}
					}
					else if (AppConfig.MediaType == ActionCode.Photo)
					{
						if (AppConfig.PhotoQualityOption == 2)
						{
							nextState = StringTable.Get(-2080723391);
						}
						else if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
							// For a photo with PhotoIndex above 0 and TemplateAfterSticker set,
							// the audio screen is replaced by the photo screen. So from the second
							// photo on, the audio step is passed over.
							if (AppConfig.PhotoIndex > 0 && AppConfig.TemplateAfterSticker)
							{
								nextState = StringTable.Get(-2080723249);
							}
						}
						else
						{
							nextState = StringTable.Get(-2080723249);
						}
					}
					if (AppConfig.MediaType == ActionCode.Question)
					{
						if (AppConfig.VideoQualityOption == 2)
						{
							nextState = StringTable.Get(-2080723391);
						}
						else if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723206);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080723391))
				{
					// From the quality screen, a ready video goes to the
					// StringTable.Get(-2080723413) screen whatever the media type. Only after that
					// is checked does the media type choose the audio screen or its own capture
					// screen.
					if (IsVideoReady())
					{
						nextState = StringTable.Get(-2080723413);
					}
					else if (AppConfig.MediaType == ActionCode.Video)
					{
						if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723225);
						}
					}
					else if (AppConfig.MediaType == ActionCode.Karaoke)
					{
						if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723238);
						}
					}
					else if (AppConfig.MediaType == ActionCode.Photo)
					{
						if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
							if (AppConfig.PhotoIndex > 0 && AppConfig.TemplateAfterSticker)
							{
								nextState = StringTable.Get(-2080723249);
							}
						}
						else
						{
							nextState = StringTable.Get(-2080723249);
						}
					}
					else if (AppConfig.MediaType == ActionCode.Question)
					{
						if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723206);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080723413))
				{
					if (IsAudioReady())
					{
						nextState = StringTable.Get(-2080723429);
						// This is the same photo rule as on the earlier screens, with the media
						// type tested here because the audio branch above is shared by every media
						// type.
						if (AppConfig.MediaType == ActionCode.Photo && AppConfig.PhotoIndex > 0 && AppConfig.TemplateAfterSticker)
						{
							nextState = StringTable.Get(-2080723249);
						}
					}
					else if (AppConfig.MediaType == ActionCode.Video)
					{
						nextState = StringTable.Get(-2080723225);
					}
					else if (AppConfig.MediaType == ActionCode.Karaoke)
					{
						nextState = StringTable.Get(-2080723238);
					}
					else if (AppConfig.MediaType == ActionCode.Photo)
					{
						nextState = StringTable.Get(-2080723249);
					}
					else
					{
						nextState = StringTable.Get(-2080723206);
					}
				}
				else if (pendingSource == StringTable.Get(-2080723429))
				{
					if (AppConfig.MediaType == ActionCode.Video)
					{
						nextState = StringTable.Get(-2080723225);
					}
					else if (AppConfig.MediaType == ActionCode.Karaoke)
					{
						nextState = StringTable.Get(-2080723238);
					}
					else if (AppConfig.MediaType == ActionCode.Photo)
					{
						nextState = StringTable.Get(-2080723249);
					}
					else
					{
						nextState = StringTable.Get(-2080723206);
					}
				}
				else if (pendingSource == StringTable.Get(-2080723225))
				{
					// When ShowPendingSwitch returns true, nextState is left unchanged here. The
					// page opened at the end is then whatever value that field already held.
					if (!ShowPendingSwitch())
					{
						if (AppConfig.VideoEffectEnabled)
						{
							nextState = StringTable.Get(-2080723321);
						}
						else if (ShouldPromptForCharge())
						{
							nextState = StringTable.Get(-2080724885);
						}
						else if (AppConfig.VideoReprintEnabled)
						{
							nextState = StringTable.Get(-2080724490);
						}
						else if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080723238))
				{
					// KaraokeOnly goes straight to the ending. It skips ShowPendingSwitch, the
					// karaoke end screen, the charge prompt and the reprint screen.
					if (AppConfig.KaraokeOnly)
					{
						if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
					else if (!ShowPendingSwitch())
					{
						if (AppConfig.KaraokeEndEnabled)
						{
							nextState = StringTable.Get(-2080724658);
						}
						else if (ShouldPromptForCharge())
						{
							nextState = StringTable.Get(-2080724885);
						}
						else if (AppConfig.VideoReprintEnabled)
						{
							nextState = StringTable.Get(-2080724490);
						}
						else if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080723249))
				{
					// TemplateQuestionOption 2 leads to the StringTable.Get(-2080723296) screen,
					// one of the four screens whose commands are filtered near the top of this
					// method.
					if (AppConfig.TemplateQuestionOption == 2)
					{
						nextState = StringTable.Get(-2080723296);
					}
					else if (AppConfig.PhotoEffectEnabled)
					{
						nextState = StringTable.Get(-2080724616);
					}
					else
					{
						nextState = GetStatusText();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723296))
				{
					// copyIndex 0 copies backupFile unchanged over PhotoFile. Any other index
					// filters backupFile into PhotoFile, copies the result to altFallbackName and
					// saves a thumbnail at PhotoIndex - 1, so PhotoIndex 1 writes slot 0.
					if (copyIndex == 0)
					{
						System.IO.File.Copy(backupFile, AppConfig.PhotoFile, true);
					}
					else
					{
						if (copyIndex > 12)
						{
							// backupFile is both the source and the target, so above index 12 the
							// filter works on the resized image and the unresized backup is
							// replaced.
							AppConfig.ResizeImage(backupFile, backupFile, 640, 640, null, true, 100L, false);
						}
						ImageFilters.ProcessImageFile(backupFile, AppConfig.PhotoFile, copyIndex);
						System.IO.File.Copy(AppConfig.PhotoFile, altFallbackName, true);
						SaveThumbnail(AppConfig.PhotoFile, AppConfig.PhotoIndex - 1);
					}
					if (AppConfig.PhotoEffectEnabled)
					{
						nextState = StringTable.Get(-2080724616);
					}
					else
					{
						nextState = GetStatusText();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723308))
				{
					{
						string fileName;
						// The printed question is built in documentEditor in a fixed order: load
						// the template RTF, append the user line, save the RTF to the working
						// folder, render answerBox to a JPEG, clear the document, then print.
						fileName = BuildFileName(LocalizationHelper.GetString(871), 0);
						LogEntry(fileName + StringTable.Get(-2080720004));
						TextRange fullRange = new TextRange(documentEditor.Document.ContentStart, documentEditor.Document.ContentEnd);
						System.IO.FileStream stream = new System.IO.FileStream(AppConfig.QuestionTemplateFile, System.IO.FileMode.Open);
						fullRange.Load(stream, System.Windows.DataFormats.Rtf);
						stream.Close();
						// A range that starts and ends at ContentEnd is empty, so setting its Text
						// appends after the template text instead of replacing it.
						TextRange endRange = new TextRange(documentEditor.Document.ContentEnd, documentEditor.Document.ContentEnd);
						endRange.Text = StringTable.Get(-2080723618) + AppConfig.UserName;
						stream = new System.IO.FileStream(AppConfig.GetWorkingFilePath() + fileName + StringTable.Get(-2080720004), System.IO.FileMode.Create);
						TextRange savedRange = new TextRange(documentEditor.Document.ContentStart, documentEditor.Document.ContentEnd);
						savedRange.Save(stream, System.Windows.DataFormats.Rtf);
						stream.Close();
						// PrintFile uses the same base name as the saved RTF, with the
						// StringTable.Get(-2080725328) extension instead.
						AppConfig.PrintFile = AppConfig.GetWorkingFilePath() + fileName + StringTable.Get(-2080725328);
						RichTextRenderer.RenderToJpeg(answerBox, AppConfig.PrintFile, 1d, 0, 80, new System.Windows.Media.SolidColorBrush(backgroundColor));
						// The document is emptied only after RenderToJpeg has written PrintFile,
						// so the printed image still contains the template and the user line.
						savedRange.Text = string.Empty;
						AppConfig.PrintImage(AppConfig.PrintFile, 5);
						AppConfig.PrintCount++;
						AppConfig.QuestionPrintCount++;
					}
					if (AppConfig.QuestionReprintEnabled)
					{
						nextState = StringTable.Get(-2080724631);
					}
					else
					{
						nextState = GetPhotoNextState();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723445))
				{
					// Skip leaves the step screen through AdvanceToNextFile without any answer
					// check.
					if (CurrentKind == ActionCode.Skip)
					{
						nextState = AdvanceToNextFile();
					}
					else
					{
						// For the session kind in SessionInfo[4], a StringTable.Get(-2080720478)
						// session needs an answer code and a StringTable.Get(-2080720468) session
						// needs a number code. Without one the command returns and the screen
						// stays as it is.
						if (AppConfig.SessionInfo[4] == StringTable.Get(-2080720478) && LastAnswerKind == 0)
						{
							return;
						}
						if (AppConfig.SessionInfo[4] == StringTable.Get(-2080720468) && LastNumberKind == 0)
						{
							return;
						}
						if (CurrentKind == ActionCode.Video_Answer)
						{
							AppConfig.VideoAnswer = true;
						}
						if (CurrentKind == ActionCode.Text_Answer)
						{
							AppConfig.VideoAnswer = false;
						}
						// The text screen is the default. A video answer replaces it with the
						// first setup screen that applies, in the same order GetInitialState uses
						// for Video. If none applies, the text screen stays.
						nextState = StringTable.Get(-2080723206);
						if (AppConfig.VideoAnswer)
						{
							if (AppConfig.VideoModeOption == 2)
							{
								nextState = StringTable.Get(-2080723352);
							}
							else if (AppConfig.VideoQualityOption == 2)
							{
								nextState = StringTable.Get(-2080723391);
							}
							else if (IsVideoReady())
							{
								nextState = StringTable.Get(-2080723413);
							}
							else if (IsAudioReady())
							{
								nextState = StringTable.Get(-2080723429);
							}
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080723206))
				{
					// && binds tighter than ||. This reads: a StringTable.Get(-2080720508)
					// session, or a StringTable.Get(-2080720478) session without a video answer.
					// In either case the answer file is copied under a name built from
					// SessionNumber, and AnswerCount and PrintCount go up.
					if (AppConfig.SessionInfo[4] == StringTable.Get(-2080720508) || AppConfig.SessionInfo[4] == StringTable.Get(-2080720478) && !AppConfig.VideoAnswer)
					{
						AppConfig.VideoFile = string.Empty;
						AppConfig.AudioFile = string.Empty;
						string answerName = BuildFileName(LocalizationHelper.GetString(867), System.Convert.ToInt32(AppConfig.SessionNumber));
						AppConfig.AnswerCount++;
						LogEntry(answerName + StringTable.Get(-2080720004));
						System.IO.File.Copy(AppConfig.AnswerFile, AppConfig.GetWorkingFilePath() + answerName + StringTable.Get(-2080720004), true);
						AppConfig.PrintCount++;
					}
					if (AppConfig.AnswerReprintEnabled)
					{
						nextState = StringTable.Get(-2080724644);
					}
					else if (AppConfig.VideoAnswer)
					{
						if (ShowPendingSwitch())
						{
							// needsReview is set in both the pending-switch and charge cases.
							// After a pending switch nextState is left as it was.
							needsReview = true;
						}
						else if (ShouldPromptForCharge())
						{
							needsReview = true;
							nextState = StringTable.Get(-2080724885);
						}
						else
						{
							nextState = AdvanceToNextFile();
						}
					}
					else
					{
						nextState = AdvanceToNextFile();
					}
				}
				else if (pendingSource == StringTable.Get(-2080723321))
				{
					// A redo on this screen goes back to the first capture step that applies: the
					// video screen, then the audio screen, then the StringTable.Get(-2080723225)
					// screen.
					if (isRedo)
					{
						if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723225);
						}
					}
					else
					{
						// Any other command closes the capture. PrintCount is reset, and then a
						// charge prompt, waiting, reprint, end credit or the end is chosen in that
						// order.
						AppConfig.PrintCount = 0;
						if (ShouldPromptForCharge())
						{
							nextState = StringTable.Get(-2080724885);
						}
						else if (!TryEnterWaiting())
						{
							// Both of the first two paths set nextState from ShouldPromptForCharge
							// or TryEnterWaiting. When TryEnterWaiting returns true, nextState
							// keeps its earlier value.
							if (AppConfig.VideoReprintEnabled)
							{
								nextState = StringTable.Get(-2080724490);
							}
							else if (AppConfig.ShowEndCredit)
							{
								nextState = StringTable.Get(-2080724585);
							}
							else
							{
								nextState = StringTable.Get(-2080720761);
							}
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080724658))
				{
					if (isRedo)
					{
						if (IsVideoReady())
						{
							nextState = StringTable.Get(-2080723413);
						}
						else if (IsAudioReady())
						{
							nextState = StringTable.Get(-2080723429);
						}
						else
						{
							nextState = StringTable.Get(-2080723238);
						}
					}
					else
					{
						AppConfig.PrintCount = 0;
						if (ShouldPromptForCharge())
						{
							nextState = StringTable.Get(-2080724885);
						}
						else if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080724616))
				{
					// A redo lowers PhotoIndex by one, for example from 3 to 2, before
					// GetStatusText picks the next screen. Otherwise PrintCount is reset.
					if (isRedo)
					{
						AppConfig.PhotoIndex--;
					}
					else
					{
						AppConfig.PrintCount = 0;
					}
					nextState = GetStatusText();
				}
				else if (pendingSource == StringTable.Get(-2080724631))
				{
					if (isRedo)
					{
						// A redo on this reprint screen returns to the screen named by
						// StringTable.Get(-2080723308), which prints the question again.
						nextState = StringTable.Get(-2080723308);
					}
					else
					{
						nextState = GetPhotoNextState();
					}
				}
				else if (pendingSource == StringTable.Get(-2080724644))
				{
					if (isRedo)
					{
						// A redo on this answer-reprint screen returns to the step screen.
						// Otherwise PrintCount is reset and the next file is loaded, with a charge
						// prompt first for video answers.
						nextState = StringTable.Get(-2080723445);
					}
					else
					{
						AppConfig.PrintCount = 0;
						if (AppConfig.VideoAnswer)
						{
							if (ShouldPromptForCharge())
							{
								needsReview = true;
								nextState = StringTable.Get(-2080724885);
							}
							else
							{
								nextState = AdvanceToNextFile();
							}
						}
						else
						{
							nextState = AdvanceToNextFile();
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080724490))
				{
					// fallbackState remembers this reprint screen, so the mail and print screens
					// that follow can return here. CheckPendingMail clears it when no more
					// reprints or mails are allowed for the media type.
					fallbackState = StringTable.Get(-2080724490);
					if (CurrentKind == ActionCode.OK || CurrentKind == ActionCode.Next)
					{
						if (ShouldPromptForCharge())
						{
							nextState = StringTable.Get(-2080724885);
						}
						else if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
					else if (CurrentKind == ActionCode.Mail)
					{
						CheckPendingMail();
						hasRepeatGroupA = true;
						// The address screen StringTable.Get(-2080724556) is opened unless a
						// recipient list exists and the default recipient is not included, in
						// which case the send screen StringTable.Get(-2080724568) opens directly.
						// The mail count goes up when mail is chosen, before any sending.
						if (!ReportMailer.IncludeDefaultRecipient && ReportMailer.RecipientList != string.Empty)
						{
							nextState = StringTable.Get(-2080724568);
						}
						else
						{
							nextState = StringTable.Get(-2080724556);
						}
						AppConfig.VideoMailCount++;
					}
				}
				else if (pendingSource == StringTable.Get(-2080724502))
				{
					fallbackState = StringTable.Get(-2080724502);
					if (CurrentKind == ActionCode.OK || CurrentKind == ActionCode.Next)
					{
						if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
					else if (CurrentKind == ActionCode.Print)
					{
						CheckPendingMail();
						AppConfig.PhotoPrintCount++;
						// ConfirmPayment puts the StringTable.Get(-2080724733) screen before
						// printing. That screen always moves on to the print screen
						// StringTable.Get(-2080724703) through the CurrentMode branch further
						// down.
						if (AppConfig.ConfirmPayment)
						{
							nextState = StringTable.Get(-2080724733);
						}
						else
						{
							nextState = StringTable.Get(-2080724703);
						}
					}
					else if (CurrentKind == ActionCode.Mail)
					{
						CheckPendingMail();
						completionFlag = true;
						if (!ReportMailer.IncludeDefaultRecipient && ReportMailer.RecipientList != string.Empty)
						{
							nextState = StringTable.Get(-2080724568);
						}
						else
						{
							nextState = StringTable.Get(-2080724556);
						}
						AppConfig.PhotoMailCount++;
					}
				}
				else if (pendingSource == StringTable.Get(-2080724514))
				{
					// This is the message counterpart of the video and photo reprint screens. It
					// sets fallbackState to itself and leaves through the ending or the mail
					// screens.
					fallbackState = StringTable.Get(-2080724514);
					if (CurrentKind == ActionCode.OK || CurrentKind == ActionCode.Next)
					{
						if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
					else if (CurrentKind == ActionCode.Mail)
					{
						CheckPendingMail();
						hasRepeatGroupC = true;
						if (!ReportMailer.IncludeDefaultRecipient && ReportMailer.RecipientList != string.Empty)
						{
							nextState = StringTable.Get(-2080724568);
						}
						else
						{
							nextState = StringTable.Get(-2080724556);
						}
						AppConfig.MessageMailCount++;
					}
				}
				else if (pendingSource == StringTable.Get(-2080724556))
				{
					// On the address screen, OK or Next moves to sending. Skip returns to
					// fallbackState when one is set, otherwise to printing when PrintMode is 1,
					// otherwise to the ending.
					if (CurrentKind == ActionCode.OK || CurrentKind == ActionCode.Next)
					{
						nextState = StringTable.Get(-2080724568);
					}
					else if (CurrentKind == ActionCode.Skip)
					{
						if (fallbackState != string.Empty)
						{
							nextState = fallbackState;
						}
						else if (AppConfig.PrintMode == 1)
						{
							nextState = StringTable.Get(-2080724703);
						}
						else if (AppConfig.ShowEndCredit)
						{
							nextState = StringTable.Get(-2080724585);
						}
						else
						{
							nextState = StringTable.Get(-2080720761);
						}
					}
				}
				else if (pendingSource == StringTable.Get(-2080724568))
				{
					// After a failed mail, SetReturnCode(177) is called on AppConfig.Main. That
					// opens the StringTable.Get(-2080724906) page and records the current screen,
					// and nextState is not opened.
					if (ReportMailer.MailFailed)
					{
						AppConfig.Main.SetReturnCode(177);
						return;
					}
					// After sending, the flow returns to the reprint screen kept in fallbackState.
					// If none is kept, it prints when PrintMode is 1 or ends.
					if (fallbackState != string.Empty)
					{
						nextState = fallbackState;
					}
					else if (AppConfig.PrintMode == 1)
					{
						nextState = StringTable.Get(-2080724703);
					}
					else if (AppConfig.ShowEndCredit)
					{
						nextState = StringTable.Get(-2080724585);
					}
					else
					{
						nextState = StringTable.Get(-2080720761);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724733))
				{
					nextState = StringTable.Get(-2080724703);
				}
				else if (pendingSource == StringTable.Get(-2080724703))
				{
					if (fallbackState != string.Empty)
					{
						nextState = fallbackState;
					}
					else if (AppConfig.ShowEndCredit)
					{
						nextState = StringTable.Get(-2080724585);
					}
					else
					{
						nextState = StringTable.Get(-2080720761);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724885))
				{
					if (AppConfig.ShowEndCredit)
					{
						nextState = StringTable.Get(-2080724585);
					}
					else
					{
						nextState = StringTable.Get(-2080720761);
					}
				}
				else if (pendingSource == StringTable.Get(-2080724585))
				{
					if (CurrentKind == ActionCode.Yes)
					{
						// Yes starts a new round. pendingKind gets back the media code that
						// ResolveMediaType saved in fallbackCommand, ResetState runs, and then
						// AdvanceState chooses nextState.
						pendingKind = fallbackCommand;
						ResetState();
						AdvanceState();
					}
					else
					{
						nextState = StringTable.Get(-2080720761);
					}
				}
				// Opening the ID screen clears name, ID and email. Opening the address screen
				// clears only the email.
				if (nextState == StringTable.Get(-2080723027))
				{
					AppConfig.UserName = string.Empty;
					AppConfig.UserId = string.Empty;
					AppConfig.UserEmail = string.Empty;
				}
				else if (nextState == StringTable.Get(-2080724556))
				{
					AppConfig.UserEmail = string.Empty;
				}
				// The StringTable.Get(-2080720761) value is never opened as a page. Reaching it
				// ends the flow through ApplyNavigation.
				if (nextState == StringTable.Get(-2080720761))
				{
					ApplyNavigation();
					return;
				}
				// nextState is a field, not a local. A branch that did not assign it reopens the
				// value left by an earlier command.
				OpenPage(nextState, false);
			}
		}

		/// <summary>
		/// Reports whether another reprint or mail is still allowed for the current media type. For
		/// a photo, PhotoReprintEnabled with MaxPhotoPrints 2 and PhotoPrintCount 1 gives true,
		/// while a count of 2 falls through to the photo mail test. When the result is false,
		/// fallbackState is cleared, so the mail and print screens end instead of returning to a
		/// reprint screen.
		/// </summary>
		private bool CheckPendingMail()
        {
            bool result = false;
            if (AppConfig.MediaType == ActionCode.Photo)
            {
                if (AppConfig.PhotoReprintEnabled && AppConfig.PhotoPrintCount != AppConfig.MaxPhotoPrints)
                {
                    result = true;
                }
                else if (AppConfig.PhotoMailEnabled && AppConfig.PhotoMailCount != AppConfig.MaxPhotoMails)
                {
                    result = true;
                }
            }
            else if (AppConfig.MediaType == ActionCode.Message)
            {
                result = (AppConfig.MessageReprintEnabled && AppConfig.MessageMailCount != AppConfig.MaxMessageMails);
            }
            else if (AppConfig.MediaType == ActionCode.Video)
            {
                result = (AppConfig.VideoReprintEnabled && AppConfig.VideoMailCount != AppConfig.MaxVideoMails);
            }
            if (!result)
            {
                this.fallbackState = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Stores the return code and the screen shown now, then opens the
        /// StringTable.Get(-2080724906) page with true as the second OpenPage argument. It is
        /// public so that HandleCommand can reach it through AppConfig.Main.
        /// </summary>
        public void SetReturnCode(int code)
        {
            this.pendingReturnCode = code;
            this.pendingReturnState = this.CurrentMode;
            this.OpenPage(StringTable.Get(-2080724906), true);
        }

        /// <summary>
        /// Once conversionDone is set this always returns false. Otherwise it checks each printer
        /// with CheckPrinter(i, 4) until the first hit, then tests three conditions. If none holds,
        /// as with ChargeAmount 0, ChargeEnabled false and no printer hit, it returns false without
        /// side effects. If any holds, it starts the save thread and asks for the charge only when
        /// CanAutoSave is false.
        /// </summary>
        private bool ShouldPromptForCharge()
        {
            if (this.conversionDone)
            {
                return false;
            }
            bool flag = false;
            if (AppConfig.Printers.Count > 0)
            {
                for (int i = 0; i < AppConfig.Printers.Count; i++)
                {
                    if (AppConfig.CheckPrinter(i, 4))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (AppConfig.ChargeAmount > 0 || AppConfig.ChargeEnabled || flag)
            {
                // The save thread is started on every call that reaches this point, so each
                // state-machine branch that asks this question also starts it.
                this.StartSaveThread();
                return !this.CanAutoSave();
            }
            return false;
        }

        /// <summary>
        /// Sets nextState and returns nothing. Without session steps the flow ends, with or without
        /// the end credit. With steps but no active mode, the StringTable.Get(-2080723343) screen
        /// opens. Otherwise ResolveMediaType picks the media first, and ShowModeSelection decides
        /// between that screen and the first screen of the media.
        /// </summary>
        private void AdvanceState()
        {
            if (!AppConfig.HasSessionSteps())
            {
                if (AppConfig.ShowEndCredit)
                {
                    this.nextState = StringTable.Get(-2080724585);
                    return;
                }
                this.nextState = StringTable.Get(-2080720761);
                return;
            }
            else
            {
                if (!AppConfig.IsAnyModeActive())
                {
                    this.nextState = StringTable.Get(-2080723343);
                    return;
                }
                // ResolveMediaType must run before GetInitialState, because GetInitialState
                // branches on the AppConfig.MediaType it writes.
                this.ResolveMediaType();
                if (AppConfig.ShowModeSelection)
                {
                    this.nextState = StringTable.Get(-2080723343);
                    return;
                }
                this.nextState = this.GetInitialState();
                return;
            }
        }

        /// <summary>
        /// With a non-zero IdentityMode or no active mode, only pendingKind is cleared and
        /// CurrentKind is left as it was. Otherwise the first mode that matches, tested in the
        /// order one, two, three, five, picks the media, and Question is the fallback.
        /// </summary>
        private void ResolveMediaType()
        {
            if (AppConfig.IdentityMode != 0)
            {
                this.pendingKind = ActionCode.Nothing;
                return;
            }
            if (!AppConfig.IsAnyModeActive())
            {
                this.pendingKind = ActionCode.Nothing;
                return;
            }
            if (AppConfig.IsModeOne())
            {
                this.CurrentKind = ActionCode.Video;
            }
            else if (AppConfig.IsModeTwo())
            {
                this.CurrentKind = ActionCode.Photo;
                // For a photo, ActionPending is set unless StatusManager.ShowStatusOnStart is on.
                // This is the same rule HandleCommand applies when a photo is chosen on the
                // selection screen.
                this.ActionPending = true;
                if (StatusManager.ShowStatusOnStart)
                {
                    this.ActionPending = false;
                }
            }
            else if (AppConfig.IsModeThree())
            {
                this.CurrentKind = ActionCode.Message;
            }
            else if (AppConfig.IsModeFive())
            {
                this.CurrentKind = ActionCode.Karaoke;
            }
            else
            {
                this.CurrentKind = ActionCode.Question;
            }
            // The chosen code is written to MediaType, pendingKind and fallbackCommand. A later
            // Yes on the end-credit screen restores it from fallbackCommand and restarts with the
            // same media.
            AppConfig.MediaType = this.CurrentKind;
            this.pendingKind = this.CurrentKind;
            this.fallbackCommand = this.pendingKind;
            if (this.CurrentKind == ActionCode.Photo)
            {
                this.UpdateVolumes();
            }
        }

        /// <summary>
        /// Resets PrintCount and picks the screen after a message or question print. With
        /// MessageMailMode 1 or 3 the mail path is taken, and fallbackState is set to the message
        /// reprint screen when reprints are enabled, so sending returns there. Otherwise it goes to
        /// the reprint screen, the end credit or the end.
        /// </summary>
        private string GetPhotoNextState()
        {
            AppConfig.PrintCount = 0;
            if (AppConfig.MessageMailMode == 1 || AppConfig.MessageMailMode == 3)
            {
                this.hasRepeatGroupC = true;
                if (AppConfig.MessageReprintEnabled)
                {
                    this.fallbackState = StringTable.Get(-2080724514);
                }
                // The address entry is shown only when the guest's own address gets the mail (it is
                // included, or there is no recipient list) and the identity screen did not ask for
                // it; else the mail goes at once.
                if (!AppConfig.AskEmail && (ReportMailer.IncludeDefaultRecipient || ReportMailer.RecipientList == string.Empty))
                {
                    return StringTable.Get(-2080724556);
                }
                // The mail is sent at once when the address entry is not needed. Any fallbackState
                // set above then brings the flow back to the message reprint screen afterwards.
                return StringTable.Get(-2080724568);
            }
            else
            {
                if (AppConfig.MessageReprintEnabled)
                {
                    return StringTable.Get(-2080724514);
                }
                if (AppConfig.ShowEndCredit)
                {
                    return StringTable.Get(-2080724585);
                }
                return StringTable.Get(-2080720761);
            }
        }

        /// <summary>
        /// Picks the first screen for AppConfig.MediaType and clears any files left from the
        /// earlier round. Video and photo use the same order: mode option 2, quality option 2,
        /// video ready, audio ready, then their own capture screen. Video's fallback is
        /// StringTable.Get(-2080723225) and photo's is StringTable.Get(-2080723249).
        /// </summary>
        private string GetInitialState()
        {
            if (AppConfig.MediaType == ActionCode.Video)
            {
                if (AppConfig.VideoModeOption == 2)
                {
                    return StringTable.Get(-2080723352);
                }
                if (AppConfig.VideoQualityOption == 2)
                {
                    return StringTable.Get(-2080723391);
                }
                if (this.IsVideoReady())
                {
                    return StringTable.Get(-2080723413);
                }
                if (this.IsAudioReady())
                {
                    return StringTable.Get(-2080723429);
                }
                return StringTable.Get(-2080723225);
            }
            else
            {
                if (AppConfig.MediaType == ActionCode.Karaoke)
                {
                    // Karaoke always starts on the StringTable.Get(-2080723402) screen with an
                    // empty karaokeTitle. Its setup order is applied later, when that screen is
                    // left.
                    this.karaokeTitle = string.Empty;
                    return StringTable.Get(-2080723402);
                }
                if (AppConfig.MediaType == ActionCode.Question)
                {
                    // File.Delete does nothing when the file is absent, so a first round with no
                    // earlier answer file passes through. The video and audio paths are cleared so
                    // that a new answer starts empty.
                    System.IO.File.Delete(AppConfig.AnswerFile);
                    AppConfig.VideoFile = string.Empty;
                    AppConfig.AudioFile = string.Empty;
                    return StringTable.Get(-2080723445);
                }
                // Every media type other than Video, Karaoke, Question and Photo reaches this
                // block. Name and ID are cleared unless KeepName or KeepId is set, and the old
                // question template is deleted before the StringTable.Get(-2080723308) screen.
                if (AppConfig.MediaType != ActionCode.Photo)
                {
                    if (!AppConfig.KeepName)
                    {
                        AppConfig.UserName = string.Empty;
                    }
                    if (!AppConfig.KeepId)
                    {
                        AppConfig.UserId = string.Empty;
                    }
                    System.IO.File.Delete(AppConfig.QuestionTemplateFile);
                    return StringTable.Get(-2080723308);
                }
                // Photo uses its own mode and quality options, PhotoModeOption and
                // PhotoQualityOption, instead of the video ones.
                if (AppConfig.PhotoModeOption == 2)
                {
                    return StringTable.Get(-2080723352);
                }
                if (AppConfig.PhotoQualityOption == 2)
                {
                    return StringTable.Get(-2080723391);
                }
                if (this.IsVideoReady())
                {
                    return StringTable.Get(-2080723413);
                }
                if (this.IsAudioReady())
                {
                    return StringTable.Get(-2080723429);
                }
                return StringTable.Get(-2080723249);
            }
        }
    }
}
