/*
 * Configures the current page for its step and loads page layouts. ApplyStepRules first resets
 * per-step state and sets the PageProcessor's action and alignment from the CurrentMode string and
 * AppConfig flags. It then shows every element from 0 to elementCount - 1 and applies rules by
 * element type, action code and mode: hiding an element, filling its value, binding it to a file,
 * or choosing a replacement ResourceIndex, which is applied at the end of that element's pass.
 * After the loop it clones the gathered effect item, rebuilds the OrbitAnimator's list from
 * bubble-effect cards, and moves focus. LoadLayout reads a key/value layout file into items,
 * resets slot modes as ApplyValueToInputs does, and can add a keyboard bar or move to the next
 * page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.VideoSurveillance;
using Emgu.Util;
using Microsoft.VisualBasic;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.Toolkit;

namespace App.Controls
{
	public sealed partial class MainWindow : Window
	{
		/// <summary>
		/// Rebuilds the visible state of the current page; it reads CurrentMode, AppConfig and the
		/// `elements` array, and writes fields such as currentPage, actionTile, deferredRequired,
		/// answerBox and autoAdvance.
		/// </summary>
		public void ApplyStepRules()
		{
			BaseItem item;
			global::ElementKind itemType;
			ActionCode itemButton;
			OrbitAnimator VideoItemObject = null;
			BaseItem effectItem = null;
			int index;
			int sizeCount = 0;
			int placedCount = 0;
			// Per-step state is cleared before any rule runs, so values from the previous step do
			// not carry over; autoAdvance stays false unless one of the review-mode blocks in the
			// loop sets it.
			CurrentKind = ActionCode.Nothing;
			LastNumberKind = ActionCode.Nothing;
			LastAnswerKind = ActionCode.Nothing;
			autoAdvance = false;

			#region Left button visible

			// In this mode the page's action is Next, unless bbv[4] matches either of the two
			// strings that also hide Intro_Image further down, in which case the action becomes
			// Nothing.
			if (CurrentMode == StringTable.Get(-2080723445))
			{
				PageProcessor.SetAction(ActionCode.Next);
				if (AppConfig.bbv != null)
				{
					if (AppConfig.bbv[4] == StringTable.Get(-2080720478) || AppConfig.bbv[4] == StringTable.Get(-2080720468))
					{
						PageProcessor.SetAction(ActionCode.Nothing);
					}
				}
			}

			if (CurrentMode == StringTable.Get(-2080723021))
			{
				AppConfig.Capture.RefreshRecordingMode();
			}
			#endregion

			// In IsEditing mode the scale controls and options canvas are hidden first and shown
			// again only when the conditions below hold, so their state from an earlier step is
			// cleared.
			if (AppConfig.IsEditing)
			{
				VisibilityHelper.Hide(ScaleLabel);
				VisibilityHelper.Hide(ScaleUpDown);
				VisibilityHelper.Hide(OptionsCanvas);
				if (AppConfig.Steps.Count > 0)
				{
					if (CurrentMode == StringTable.Get(-2080723445) || CurrentMode == StringTable.Get(-2080723206) || CurrentMode == StringTable.Get(-2080724644))
					{
						if (AppConfig.Steps.Count > 1)
						{
							// axf is used as a 0-based step position and shown 1-based: with 3
							// steps and axf = 2, Maximum is 3 and the box shows "3". The control
							// stays hidden when there is only one step.
							ScaleUpDown.Maximum = AppConfig.Steps.Count;
							ScaleUpDown.Text = (AppConfig.axf + 1).ToString();
							VisibilityHelper.Show(ScaleLabel);
							VisibilityHelper.Show(ScaleUpDown);
						}
						AppConfig.bnj();
						// Alignment depends on VideoAnswer and the mode: a video answer gives
						// Deep_Return in the first mode and Deep_Reset in the second, and a text
						// answer gives Reset in both.
						if (CurrentMode == StringTable.Get(-2080723206) || CurrentMode == StringTable.Get(-2080724644))
						{
							// The radio state is read into VideoAnswer only when the options canvas is
							// shown; for the other kinds bnj has set VideoAnswer from the step's kind.
							if (AppConfig.bbv[4] == StringTable.Get(-2080720478))
							{
								VisibilityHelper.Show(OptionsCanvas);
								AppConfig.VideoAnswer = ModeRadioE.IsChecked.Value;
							}
							if (AppConfig.VideoAnswer)
							{
								if (CurrentMode == StringTable.Get(-2080723206))
									PageProcessor.SetAlignment(Alignment.Deep_Return);
								else
									PageProcessor.SetAlignment(Alignment.Deep_Reset);
							}
							else
								PageProcessor.SetAlignment(Alignment.Reset);
						}
					}
				}
				// Only this mode gets the alternate label (resource 714) and the browse and D/E
				// option controls; every other mode hides them and uses label 702.
				if (CurrentMode == StringTable.Get(-2080724720))
				{
					LastPageButton.Content = LocalizationHelper.GetString(714);
					VisibilityHelper.Show(BrowseButton);
					VisibilityHelper.Show(OptionCheckD);
					VisibilityHelper.Show(OptionCheckE);
				}
				else
				{
					LastPageButton.Content = LocalizationHelper.GetString(702);
					VisibilityHelper.Hide(BrowseButton);
					VisibilityHelper.Hide(OptionCheckD);
					VisibilityHelper.Hide(OptionCheckE);
				}
			}
			else if (CurrentMode == StringTable.Get(-2080723445))
				AppConfig.bnj();

			// In these two modes the Next action follows a single flag, bih or bim, which the same
			// modes' action tiles also read further down.
			if (CurrentMode == StringTable.Get(-2080723225))
			{
				if (AppConfig.bih)
					PageProcessor.SetAction(ActionCode.Next);
				else
					PageProcessor.SetAction(ActionCode.Nothing);
			}
			else if (CurrentMode == StringTable.Get(-2080723238))
			{
				if (AppConfig.bim)
					PageProcessor.SetAction(ActionCode.Next);
				else
					PageProcessor.SetAction(ActionCode.Nothing);
			}
			// reset
			else if (CurrentMode == StringTable.Get(-2080723296))
			{
				// This mode restarts copyIndex at 0 each time the step is applied.
				copyIndex = 0;
			}

			// The hook is cleared before the loop and turned on again only by an ImageViewer. Its
			// final value is true only when the page has an ImageViewer and either IsEditing is on
			// or logging is off.
			CaptureSession.bitmapHookEnabled = false;

			for (int i = 0; i < elementCount; i++)
			{
				// An index of -1 means the element keeps its ResourceIndex; any rule below that
				// sets a value of 0 or more has it applied after the mode rules, and a later
				// assignment overrides an earlier one.
				index = -1;
				item = elements[i];
				// Each element is shown first, so the rules below only ever need to hide it.
				VisibilityHelper.Show(item);
				itemType = item.Kind;
				itemButton = item.GetAction();

				if (item is ImageViewer)
				{
					CaptureSession.bitmapHookEnabled = true;
					if (!AppConfig.IsEditing && StatusManager.EnableLogging)
					{
						VisibilityHelper.Hide(item);
						CaptureSession.bitmapHookEnabled = false;
					}
				}
				else if (item is BannerItem)
					currentPage = (ContentPanel)item;
				else if (item is ImageSlot)
				{
					// Slots 2 to 11 are hidden when their number is greater than PhotoCount + 1. For
					// example, with PhotoCount = 2, slots 4 to 11 are hidden and slots 1 to 3 stay shown.
					// Slot numbers 1 and 12 or higher are never hidden by this rule.
					if (item.GetFrameIndex() > 1 && item.GetFrameIndex() < 12 && item.GetFrameIndex() > AppConfig.PhotoCount + 1)
						VisibilityHelper.Hide(item);
				}
				else if (item is ImagePreview)
				{
					// The preview element stays visible only while bjg is set.
					if (!AppConfig.bjg)
						VisibilityHelper.Hide(item);
				}
				else if (item is EditorItem)
				{
					((EditorItem)item).Input.IsReadOnly = false;

					// In IsEditing mode every EditorItem shows asv. Otherwise the field is chosen
					// by kind: the one-line text gets the user name, the timer text gets the user
					// id and the multi-line text gets the email.
					if (AppConfig.IsEditing)
					{
						item.SetValue(AppConfig.asv);
					}
					else if (itemType == global::ElementKind.One_Line_Text)
					{
						item.SetValue(AppConfig.UserName);
					}
					else if (itemType == global::ElementKind.One_Line_Timer_Text)
					{
						item.SetValue(AppConfig.UserId);
					}
					else if (itemType == global::ElementKind.Multy_Line_Text)
					{
						item.SetValue(AppConfig.UserEmail);
					}
					else if (itemType == global::ElementKind.Choice_Single_Text)
					{
						// The single-choice editor is kept as answerBox, together with its
						// background colour, before it is bound to the question template file.
						answerBox = ((EditorItem)item).Input;
						backgroundColor = item.GetBackgroundColor();
						((EditorItem)item).BindToFile(AppConfig.QuestionTemplateFile);
					}
					else if (itemType == global::ElementKind.Choice_Multi_Text)
					{
						((EditorItem)item).BindToFile(AppConfig.AnswerFile);
					}
				}
				else if (item is TextEditorPanel)
				{
					// The first time a panel with resource 72 is seen without Keep, it and the
					// first ImagePreview whose action is OK are both switched to Keep. Because the
					// panel then holds Keep, a later pass does not repeat the search.
					if (((TextEditorPanel)item).ResourceIndex == 72 && item.GetAction() != ActionCode.Keep)
					{
						item.SetAction(ActionCode.Keep);
						for (int i_idx = 0; i_idx < elementCount; i_idx++)
						{
							if ((elements[i_idx] is ImagePreview) && elements[i_idx].GetAction() == ActionCode.OK)
							{
								elements[i_idx].SetAction(ActionCode.Keep);
								break;
							}
						}
					}
				}
				else if (item is OnScreenKeyboard)
				{
					((OnScreenKeyboard)item).ApplyKeyColors();
					((OnScreenKeyboard)item).ResetKeys();
				}

				// Only the last OrbitAnimator in element order is kept; its elements are
				// registered here unless fyg() returns true, and its list is rebuilt after the
				// loop.
				if (item is OrbitAnimator)
				{
					VideoItemObject = (OrbitAnimator)item;
					if (!AppConfig.fyg())
						VideoItemObject.RegisterElements();
				}

				#region Background image
				// Background resources depend on PhotoCount: a Picture gets 61 for one photo and
				// 62 otherwise, and a Guide_Image gets 82 or 136. A mode rule further down can
				// override these values.
				if (itemType == global::ElementKind.Picture)
				{
					if (AppConfig.PhotoCount == 1)
						index = 61;
					else
						index = 62;
				}
				else if (itemType == global::ElementKind.Guide_Image)
				{
					if (AppConfig.PhotoCount == 1)
						index = 82;
					else
						index = 136;
				}
				#endregion
				#region Viewer text
				else if (itemType == global::ElementKind.Viewer_Text)
				{
					// Only the last Viewer_Text element that is a TextEditorPanel is kept in
					// effectItem and cloned after the loop.
					if (item is TextEditorPanel)
						effectItem = item;

					if (AppConfig.IsEditing)
					{
						item.SetValue(AppConfig.asv);
					}
					else if (item is EditorItem)
					{
						((EditorItem)item).BindToFile(AppConfig.AnswerFile);
						((EditorItem)item).Input.IsReadOnly = true;
					}
				}
				#endregion

				// When ayy is above 3, the per-item previous and next buttons are hidden whatever
				// the mode.
				if (AppConfig.ayy > 3)
				{
					if (itemButton == ActionCode.Previous_Item)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Next_Item)
					{
						VisibilityHelper.Hide(item);
					}
				}

				// A navigation button is hidden when the PageProcessor's matching Show flag is
				// off. Items of kind Clip_Image are exempt, and that is the kind CloneItemToCanvas
				// gives to an item it has cloned.
				if (itemButton == ActionCode.Cancel)
				{
					if (!PageProcessor.ShowCancel && item.Kind != global::ElementKind.Clip_Image)
						VisibilityHelper.Hide(item);
				}
				else if (itemButton == ActionCode.Back)
				{
					if (!PageProcessor.ShowBack && item.Kind != global::ElementKind.Clip_Image)
						VisibilityHelper.Hide(item);
				}
				else if (itemButton == ActionCode.Next)
				{
					if (!PageProcessor.ShowNext && item.Kind != global::ElementKind.Clip_Image)
						VisibilityHelper.Hide(item);
				}
				else if (itemButton == ActionCode.OK)
				{
					if (!PageProcessor.ShowOK && item.Kind != global::ElementKind.Clip_Image)
						VisibilityHelper.Hide(item);
				}

				// Items past the configured count are hidden. sizeCount and placedCount count in
				// element order, so the first AfterPrintItemCount (or MenuScreenItemCount) matching items stay visible. A count of
				// 0 hides all of them.
				if (CurrentMode == StringTable.Get(-2080724733))
				{
					if (itemType == global::ElementKind.Picture_Size_Adjustment)
					{
						sizeCount++;
						if (sizeCount > AppConfig.AfterPrintItemCount)
							VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Placed_Picture)
					{
						placedCount++;
						if (placedCount > AppConfig.AfterPrintItemCount)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723072))
				{
					if (itemType == global::ElementKind.Photoworks_Size_Adjustment)
					{
						sizeCount++;
						if (sizeCount > AppConfig.MenuScreenItemCount)
							VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Canvas)
					{
						placedCount++;
						if (placedCount > AppConfig.MenuScreenItemCount)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723027))
				{
					// Each Ask flag hides its own pair of element kinds when it is off: name, id
					// and email.
					if (!AppConfig.AskUserName)
					{
						if (itemType == global::ElementKind.Game_Button || itemType == global::ElementKind.One_Line_Text)
							VisibilityHelper.Hide(item);
					}
					if (!AppConfig.AskUserId)
					{
						if (itemType == global::ElementKind.Game_Banner || itemType == global::ElementKind.One_Line_Timer_Text)
							VisibilityHelper.Hide(item);
					}
					if (!AppConfig.AskEmail)
					{
						if (itemType == global::ElementKind.Music_List || itemType == global::ElementKind.Multy_Line_Text)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723343))
				{
					// When any mode is active, all ten optional kinds are hidden at once.
					// Otherwise each pair is hidden only by its own flag: big, bii,
					// ActivityDEnabled, ActivityEEnabled or bil.
					if (AppConfig.IsAnyModeActive())
					{
						if (itemType == global::ElementKind.Print_Layout)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Print_Number_Button)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Balloon)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Picture)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Balloon_Text)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Decoration)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Decoration_Number)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Frame)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Default)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Select_All)
							VisibilityHelper.Hide(item);

						// The Frame_Button resource depends on the active mode: 12 for mode one or
						// five, 18 or 24 by photo count for mode two, 30 for mode three and 36 for
						// any other active mode. Mode two also replaces the Picture value 61 or 62
						// with 33 or 34.
						if (AppConfig.IsModeOne() || AppConfig.IsModeFive())
						{
							if (itemType == global::ElementKind.Frame_Button)
								index = 12;
						}
						else if (AppConfig.IsModeTwo())
						{
							if (itemType == global::ElementKind.Frame_Button)
							{
								if (AppConfig.PhotoCount == 1)
									index = 18;
								else
									index = 24;
							}
							else if (itemType == global::ElementKind.Picture)
							{
								if (AppConfig.PhotoCount == 1)
									index = 33;
								else
									index = 34;
							}
						}
						else if (AppConfig.IsModeThree())
						{
							if (itemType == global::ElementKind.Frame_Button)
								index = 30;
						}
						else
						{
							if (itemType == global::ElementKind.Frame_Button)
								index = 36;
						}
					}
					else
					{
						if (!AppConfig.big)
						{
							if (itemType == global::ElementKind.Print_Layout)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Print_Number_Button)
								VisibilityHelper.Hide(item);
						}
						if (!AppConfig.bii)
						{
							if (itemType == global::ElementKind.Balloon)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Picture)
								VisibilityHelper.Hide(item);
						}
						if (!AppConfig.ActivityDEnabled)
						{
							if (itemType == global::ElementKind.Balloon_Text)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Decoration)
								VisibilityHelper.Hide(item);
						}
						if (!AppConfig.ActivityEEnabled)
						{
							if (itemType == global::ElementKind.Decoration_Number)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Frame)
								VisibilityHelper.Hide(item);
						}
						if (!AppConfig.bil)
						{
							if (itemType == global::ElementKind.Default)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Select_All)
								VisibilityHelper.Hide(item);
						}

						// With no mode active, Frame_Button always gets resource 6.
						if (itemType == global::ElementKind.Frame_Button)
							index = 6;
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723352))
				{
					// The check-box panel becomes currentPage and is filled from bbm. The More and
					// Previous test below reads whichever panel was assigned last, so a button
					// that comes before the panel in element order is tested against an earlier
					// panel.
					if (itemType == global::ElementKind.Lasy_Eye_Check_Box)
					{
						currentPage = (ContentPanel)item;
						currentPage.SetEntries(AppConfig.bbm, false);
					}

					if (AppConfig.ayy > 3)
					{
						if ((itemButton == ActionCode.Previous_Item) || (itemButton == ActionCode.Next_Item))
							VisibilityHelper.Hide(item);
					}

					if (itemButton == ActionCode.More || itemButton == ActionCode.Previous)
					{
						// Paging buttons are hidden when all thumbnails fit on one grid page: a 3
						// x 4 grid holds 12, so 10 thumbnails hide them and 13 keep them.
						if (currentPage.GetRows() * currentPage.GetColumns() >= currentPage.ThumbnailPaths.Count)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723391))
				{
					// Same as the check-box mode above, but the Plus panel is filled from bbn.
					if (itemType == global::ElementKind.Lasy_Eye_Check_Box_Plus)
					{
						currentPage = (ContentPanel)item;
						currentPage.SetEntries(AppConfig.bbn, false);
					}

					if (AppConfig.ayy > 3)
					{
						if ((itemButton == ActionCode.Previous_Item) || (itemButton == ActionCode.Next_Item))
							VisibilityHelper.Hide(item);
					}

					if (itemButton == ActionCode.More || itemButton == ActionCode.Previous)
					{
						if (currentPage.GetRows() * currentPage.GetColumns() >= currentPage.ThumbnailPaths.Count)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723402))
				{
					// The grid panel becomes currentPage without new entries; the paging test then
					// uses its existing ThumbnailPaths.
					if (itemType == global::ElementKind.Lasy_Eye_Grid)
					{
						currentPage = (ContentPanel)item;
					}

					if (AppConfig.ayy > 3)
					{
						if ((itemButton == ActionCode.Previous_Item) || (itemButton == ActionCode.Next_Item))
							VisibilityHelper.Hide(item);
					}

					if (itemButton == ActionCode.More || itemButton == ActionCode.Previous)
					{
						if (currentPage.GetRows() * currentPage.GetColumns() >= currentPage.ThumbnailPaths.Count)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723296))
				{
					if (itemType == global::ElementKind.Lasy_Eye_Number)
					{
						currentPage = (ContentPanel)item;
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723445))
				{
					// Intro_Image is hidden for the same two bbv[4] values that set the action to
					// Nothing at the top. Otherwise it gets resource 42 for a video answer or 111
					// for a text answer.
					if (itemType == global::ElementKind.Intro_Image)
					{
						if (AppConfig.bbv[4] == StringTable.Get(-2080720478) || AppConfig.bbv[4] == StringTable.Get(-2080720468))
							VisibilityHelper.Hide(item);
						else if (AppConfig.VideoAnswer)
							index = 42;
						else
							index = 111;
					}
					else if (itemType == global::ElementKind.Frame)
					{
						if (AppConfig.bbv[3] == StringTable.Get(-2080720488))
							VisibilityHelper.Hide(item);
						else
							item.SetValue(AppConfig.bbv[1]);
					}
					else if (itemType == global::ElementKind.Connect_Password)
					{
						// When the image is shown, bbv[2] is used as its source path; if no file
						// exists at that path, bci is used instead.
						if (AppConfig.bbv[3] == StringTable.Get(-2080720508))
						{
							item.GetBorderThickness();
							VisibilityHelper.Hide(item);
						}
						else
						{
							String sPath = AppConfig.bbv[2];
							if (!File.Exists(sPath))
								sPath = AppConfig.bci;
							((FileItem)item).SetSourcePath(sPath);
						}
					}

					// Skip is hidden by a bbv[7] match. The video and text answer buttons are
					// shown only for the bbv[4] value that also shows the options canvas.
					if (itemButton == ActionCode.Skip)
					{
						if (AppConfig.bbv[7] == StringTable.Get(-2080720497))
							VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Video_Answer || itemButton == ActionCode.Text_Answer)
					{
						if (AppConfig.bbv[4] != StringTable.Get(-2080720478))
							VisibilityHelper.Hide(item);
					}

					if (itemType == global::ElementKind.Keyboard_Button || itemType == global::ElementKind.Keyboard_1_Button)
					{
						// Keyboard buttons are shown only for the second bbv[4] value. A
						// Keyboard_1_Button passes the same range check but is given no label.
						if (AppConfig.bbv[4] == StringTable.Get(-2080720468))
						{
							// Keyboard buttons use action codes from 40 upward, one per entry in
							// AnswerTexts. For example, with 5 entries, codes 40 to 44 are labelled from
							// AnswerTexts[0] to AnswerTexts[4], and any code above 44 is hidden.
							if ((int)itemButton > 40 + Enumerable.Count(AppConfig.AnswerTexts) - 1)
								VisibilityHelper.Hide(item);
							else if (itemType == global::ElementKind.Keyboard_Button)
								item.SetValue(StringTable.Get(-2080720773) + AppConfig.AnswerTexts[(int)itemButton - 40]);
						}
						else
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723225))
				{
					// In this mode the countdown item gets bhv, and a banner on the page sets
					// pendingCropReset.
					if (item is LockedItem)
					{
						item.SetRemaining(AppConfig.bhv);
					}
					else if (item is BannerItem)
					{
						CaptureSession.pendingCropReset = true;
					}
					else if (item is TextEditorPanel && ((TextEditorPanel)item).ResourceIndex == 54 && !AppConfig.IsEditing)
					{
						actionTile = item;
						deferredRequired = AppConfig.bih;
						// The tile stays visible only when the step requires it and IdleSeconds is zero or
						// negative. The tile and the required flag are kept so that later handling
						// can use them.
						if (!(AppConfig.bih && AppConfig.IdleSeconds <= 0))
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723238))
				{
					// The karaoke title is applied only when it differs from string.Empty.
					if (itemType == global::ElementKind.Keyboard_Button_1 && karaokeTitle != string.Empty)
					{
						item.SetSourcePath(karaokeTitle);
					}

					// This follows the same pattern as the tile rule above, using bim, but it also
					// runs in IsEditing mode.
					if (item is TextEditorPanel && ((TextEditorPanel)item).ResourceIndex == 54)
					{
						actionTile = item;
						deferredRequired = AppConfig.bim;
						if (!(AppConfig.bim && AppConfig.IdleSeconds <= 0))
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723206))
				{
					// The Frame rule repeats the one used in the earlier answer mode: it is hidden
					// by a bbv[3] match and otherwise shows bbv[1].
					if (itemType == global::ElementKind.Frame)
					{
						if (AppConfig.bbv[3] == StringTable.Get(-2080720488))
							VisibilityHelper.Hide(item);
						else
							item.SetValue(AppConfig.bbv[1]);
					}
					// A video answer records for the video length, as the video screen's counter (above);
					// a text answer has no recording, and a count of 0 never ends the page.
					if (item is LockedItem)
						item.SetRemaining(AppConfig.VideoAnswer ? AppConfig.bhv : 0);

					// A video answer hides five text-side kinds; a text answer hides only
					// Share_URL.
					if (AppConfig.VideoAnswer)
					{
						if (itemType == global::ElementKind.Mini_Game_Share_Button)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Choice_Multi_Text)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.None)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Changer_Warter_Mark)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Static_Gift_Image)
							VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Share_URL)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723308))
				{
					// bkm and bkn each hide a pair of kinds, the same pairs that AskUserName and
					// AskUserId control in the earlier mode.
					if (!AppConfig.bkm)
					{
						if (itemType == global::ElementKind.Game_Button)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.One_Line_Text)
							VisibilityHelper.Hide(item);
					}
					if (!AppConfig.bkn)
					{
						if (itemType == global::ElementKind.Game_Banner)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.One_Line_Timer_Text)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080723321))
				{
					// When the repeat option is on and RetakeCount has not yet reached the configured
					// count + 1, the step advances by itself and none of the Redo, Keep or
					// watermark elements is hidden. The same pattern is used in the mode blocks
					// below.
					if (AppConfig.ReviewAutoRepeatA && AppConfig.RetakeCount != (AppConfig.ReviewRepeatCountA + 1))
					{
						autoAdvance = true;
					}
					else if (itemButton == ActionCode.Redo)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Keep)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Changer_Warter_Mark)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724658))
				{
					// The test uses inequality, so with ReviewRepeatCountE = 2 the step
					// auto-advances for every RetakeCount other than 3, including values above 3.
					if (AppConfig.ReviewAutoRepeatE && AppConfig.RetakeCount != (AppConfig.ReviewRepeatCountE + 1))
					{
						autoAdvance = true;
					}
					else if (itemButton == ActionCode.Redo)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Keep)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Changer_Warter_Mark)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724616))
				{
					if (AppConfig.ReviewAutoRepeatB && AppConfig.RetakeCount != (AppConfig.ReviewRepeatCountB + 1))
					{
						autoAdvance = true;
					}
					else if (itemButton == ActionCode.Redo)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Keep)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Changer_Warter_Mark)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724631))
				{
					// This handles Effect_Image like Viewer_Text, but the editor is bound to the
					// question template file instead of the answer file.
					if (itemType == global::ElementKind.Effect_Image)
					{
						if (item is TextEditorPanel)
							effectItem = item;

						if (AppConfig.IsEditing)
						{
							item.SetValue(AppConfig.asv);
						}
						else if (item is EditorItem)
						{
							((EditorItem)item).BindToFile(AppConfig.QuestionTemplateFile);
							((EditorItem)item).Input.IsReadOnly = true;
						}
					}

					if (AppConfig.ReviewAutoRepeatC && AppConfig.RetakeCount != (AppConfig.ReviewRepeatCountC + 1))
					{
						autoAdvance = true;
					}
					else if (itemButton == ActionCode.Redo)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Keep)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Changer_Warter_Mark)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724644))
				{
					// A video answer hides the Viewer_Text element. A text answer clears the
					// address element's source path and hides it.
					if (AppConfig.VideoAnswer)
					{
						if (itemType == global::ElementKind.Viewer_Text)
							VisibilityHelper.Hide(item);
					}
					else
					{
						if (itemType == global::ElementKind.E_Mail_Address)
						{
							item.SetSourcePath(string.Empty);
							VisibilityHelper.Hide(item);
						}
					}

					if (AppConfig.ReviewAutoRepeatD && AppConfig.RetakeCount != (AppConfig.ReviewRepeatCountD + 1))
					{
						autoAdvance = true;
					}
					else if (itemButton == ActionCode.Redo)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Keep)
					{
						VisibilityHelper.Hide(item);
					}
					else if (itemType == global::ElementKind.Changer_Warter_Mark)
					{
						VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724490))
				{
					if (itemButton == ActionCode.Mail)
					{
						// Mail is hidden when it is switched off, or outside IsEditing mode when the
						// used count avl has reached a nonzero limit MaxVideoMails. A limit of 0 never hides
						// the button.
						if (!AppConfig.beq)
							VisibilityHelper.Hide(item);
						else if (!AppConfig.IsEditing && AppConfig.beq && AppConfig.avl == AppConfig.MaxVideoMails && AppConfig.MaxVideoMails != 0)
							VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Facebook)
						VisibilityHelper.Hide(item);
				}
				else if (CurrentMode == StringTable.Get(-2080724502))
				{
					// Print follows the mail pattern: it is hidden when bgj is off, or outside
					// IsEditing when avm equals a nonzero MaxPhotoPrints; with a limit of 3, avm =
					// 3 hides it and avm = 2 keeps it.
					if (itemButton == ActionCode.Print)
					{
						if (!AppConfig.bgj)
							VisibilityHelper.Hide(item);
						else
							if (!AppConfig.IsEditing && AppConfig.bgj && AppConfig.avm == AppConfig.MaxPhotoPrints && AppConfig.MaxPhotoPrints != 0)
								VisibilityHelper.Hide(item);
					}

					// The Facebook button is hidden in each of the three mail-limit modes.
					if (itemButton == ActionCode.Mail)
					{
						if (!AppConfig.ber)
							VisibilityHelper.Hide(item);
						else if (!AppConfig.IsEditing && AppConfig.ber && AppConfig.avj == AppConfig.MaxPhotoMails && AppConfig.MaxPhotoMails != 0)
							VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Facebook)
						VisibilityHelper.Hide(item);
				}
				else if (CurrentMode == StringTable.Get(-2080724514))
				{
					if (itemType == global::ElementKind.Effect_Image)
					{
						if (item is TextEditorPanel)
							effectItem = item;

						if (AppConfig.IsEditing)
						{
							item.SetValue(AppConfig.asv);
						}
						else if (item is EditorItem)
						{
							((EditorItem)item).BindToFile(AppConfig.QuestionTemplateFile);
							((EditorItem)item).Input.IsReadOnly = true;
						}
					}

					if (itemButton == ActionCode.Mail)
					{
						if (!AppConfig.bes)
							VisibilityHelper.Hide(item);
						else if (!AppConfig.IsEditing && AppConfig.bes && AppConfig.avk == AppConfig.MaxMessageMails && AppConfig.MaxMessageMails != 0)
							VisibilityHelper.Hide(item);
					}
					else if (itemButton == ActionCode.Facebook)
						VisibilityHelper.Hide(item);
				}
				else if (CurrentMode == StringTable.Get(-2080724568))
				{
					// The alternate resource 178 is used only outside IsEditing mode, when any active
					// repeat group has its setting equal to 3.
					if (!AppConfig.IsEditing && (hasRepeatGroupA && AppConfig.ben == 3 || completionFlag && AppConfig.beo == 3 || hasRepeatGroupC && AppConfig.bep == 3))
					{
						if (item is TextEditorPanel && ((TextEditorPanel)item).ResourceIndex == 152)
							index = 178;
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724585))
				{
					// The background-change controls appear only when both fxl() and
					// BackgroundChangeAllowed are true; otherwise all four are hidden.
					if (!(AppConfig.fxl() && AppConfig.BackgroundChangeAllowed))
					{
						if (itemType == global::ElementKind.Go_Change_Background)
							VisibilityHelper.Hide(item);
						else if (itemButton == ActionCode.No)
							VisibilityHelper.Hide(item);
						else if (itemButton == ActionCode.Yes)
							VisibilityHelper.Hide(item);
						else if (itemType == global::ElementKind.Changer_Warter_Mark)
							VisibilityHelper.Hide(item);
					}
				}
				else if (CurrentMode == StringTable.Get(-2080724906))
				{
					// Outside IsEditing, the panel with resource 85 takes pendingReturnCode. A
					// negative code leaves index below 0, so nothing is applied.
					if (!AppConfig.IsEditing && item is TextEditorPanel && ((TextEditorPanel)item).ResourceIndex == 85)
						index = pendingReturnCode;
				}

				// The test is index > -1, so resource 0 is applied; the new ResourceIndex is set
				// first and the value is then cleared.
				if (index > -1)
				{
					((TextEditorPanel)item).ResourceIndex = index;
					item.SetValue(string.Empty);
				}
			}

			// The clone is made once, after all visibility rules, from the last effect item
			// gathered.
			if (effectItem != null)
			{
				CloneItemToCanvas(effectItem);
			}

			// The animator's list is rebuilt from visible Bubble_Effect cards with a nonzero
			// action. If none qualify, its timer is stopped and its elements are registered again.
			if (VideoItemObject != null)
			{
				VideoItemObject.items.Clear();
				for (int i = 0; i < elementCount; i++)
				{
					if (elements[i].CardType == Card.Bubble_Effect && elements[i].GetAction() != 0 && elements[i].IsVisible)
					{
						VideoItemObject.items.Add(elements[i]);
					}
				}
				if (VideoItemObject.items.Count == 0)
				{
					VideoItemObject.timer.Stop();
					VideoItemObject.RegisterElements();
				}
			}

			// In this non-IsEditing branch, focus goes to the window only when FocusTopVisible returns
			// false; when it returns true, focusPending is left unchanged.
			if (!AppConfig.IsEditing)
			{
				if (FocusTopVisible())
					return;
				focusPending = false;

				this.Focus();
			}
		}

		/// <summary>
		/// Adds an EditorItem copying the source's kind, position, size, font, alignment, colours
		/// and ImageSize; the font size is truncated to int, so 13.7 becomes 13. The source is then
		/// marked Clip_Image and fixed, so a later pass no longer treats it as Viewer_Text or
		/// Effect_Image, and it is exempt from the navigation-button hiding. Pages are saved and
		/// the current entry is reopened.
		/// </summary>
		private void CloneItemToCanvas(BaseItem item)
		{
			EditorItem copy = AddNumberField(item.Kind, item.Left, item.Top, item.Width, item.Height, item.GetFontFamily(), (int)item.GetFontSize(), item.GetAlignment(), 1);
			copy.SetShowBorder(item.GetShowBorder());
			copy.SetFontFamily(item.GetFontFamily());
			copy.SetShowBorder(item.GetShowBorder());
			copy.SetFontFamily(item.GetFontFamily());
			copy.SetShowBorder(item.GetShowBorder());
			copy.SetForegroundColor(item.GetForegroundColor());
			copy.ImageSize = item.ImageSize;
			copy.SetBackgroundColor(item.GetBackgroundColor());
			item.Kind = global::ElementKind.Clip_Image;
			item.IsFixed = true;
			SavePages();
			OpenEntry(currentIndex);
		}

		private void SaveSnapshot(string path, double scale)
		{
			// scale is a DPI; the bitmap size is the PageProcessor's size plus 1, multiplied by
			// scale / 96. For example, scale 192 and Width 1079 give a factor of 2, a width of
			// 2160 pixels and a bitmap DPI of 192.
			double _scale = scale / 96.0;
			RenderTargetBitmap rtb = new RenderTargetBitmap((Int32)(_scale * (((BaseItem)PageProcessor).Width + 1.0)), (Int32)(_scale * (((BaseItem)PageProcessor).Height + 1.0)), _scale * 96.0, _scale * 96.0, PixelFormats.Default);
			rtb.Render((Visual)PageProcessor);
			SaveBitmap(path, rtb);
		}

		/// <summary>
		/// Reads one key/value pair per non-empty line, split at the first KeyValueSeparator. A
		/// card-type line starts a new item, or selects PageProcessor for Photo_Background, and
		/// each later line sets an attribute on that item; attribute lines before the first card
		/// line are dropped.
		/// </summary>
		private void LoadLayout(string path)
		{
			int i;
			string[] item;
			BaseItem item2 = null;

			// Recording on the ink overlay is turned off before the layout is read.
			InkOverlay.Recording = false;

			using (StreamReader sr = File.OpenText(path))
			{
				string buffer = null;
				while ((buffer = sr.ReadLine()) != null)
				{
					if (buffer != string.Empty)
					{
						item = buffer.Split(AppConfig.KeyValueSeparator, 2);
						// Only this key is compared in lower case; the card-type key below must
						// match exactly.
						if (item[0].ToLower() == StringTable.Get(-2080720816))
						{
							AppConfig.ayz = Convert.ToInt32(item[1]);
						}
						else if (item[0] == StringTable.Get(-2080720802))
						{
							Card type = (Card)Convert.ToInt32(item[1]);
							if (type == Card.Photo_Background)
							{
								item2 = PageProcessor;
							}
							else
							{
								item2 = CreateItem(type);
							}
						}
						else
						{
							if (item2 != null)
							{
								item2.SetAttributeByName(item[0], item[1]);
							}
						}
					}
				}
			}

			// Puts the first 92 entries back to mode 0, the same effect as ApplyValueToInputs(0).
			for (i = 0; i < 92; i++)
			{
				if (elements[i] is ImageSlot)
				{
					((ImageSlot)elements[i]).SetMode(0);
				}
				else if (elements[i] is ScaleItem)
				{
					((ScaleItem)elements[i]).SetMode(0);
				}
			}

			if (!AppConfig.bbf)
			{
				if (CurrentMode == StringTable.Get(-2080724556) || CurrentMode == StringTable.Get(-2080723308))
				{
					// The bar is added only if the loaded page has no OnScreenKeyboard. It is
					// centred horizontally: ScreenWidth 1920 with an expanded width of 1200 gives
					// x = 360. Its y is ScreenHeight minus the compact width minus 150.
					bool _isCanvas = true;
					for (int item3 = 0; item3 < elementCount; item3++)
					{
						if (elements[item3] is OnScreenKeyboard)
						{
							_isCanvas = false;
							break;
						}
					}
					if (_isCanvas)
					{
						AddBar((AppConfig.ScreenWidth - OnScreenKeyboard.GetExpandedWidth()) / 2.0, AppConfig.ScreenHeight - OnScreenKeyboard.GetCompactWidth() - 150.0, 1.0, global::ElementKind.Static_Gift_Image);
					}
				}

				// In the three thumbnail modes, a page that already has a More button ends the
				// method here. Otherwise bmr runs, the page index advances and entry 1 is opened;
				// none of these modes is in the final list, so the early return skips nothing for
				// them.
				if (CurrentMode == StringTable.Get(-2080723352) || CurrentMode == StringTable.Get(-2080723402) || CurrentMode == StringTable.Get(-2080723391))
				{
					PageProcessor.ShowMore = true;
					for (int item3 = 0; item3 < elementCount; item3++)
					{
						if (elements[item3].GetAction() == ActionCode.More)
							return;
					}

					AppConfig.bmr();
					AdvancePageIndex();

					OpenEntry(1);
				}

				// These modes force ShowMore and ShowOK on; ApplyStepRules reads ShowOK when it
				// decides whether OK buttons stay visible.
				if (CurrentMode == StringTable.Get(-2080723027) || CurrentMode == StringTable.Get(-2080723308) || CurrentMode == StringTable.Get(-2080723206) || CurrentMode == StringTable.Get(-2080724556) || CurrentMode == StringTable.Get(-2080724490) || CurrentMode == StringTable.Get(-2080724502) || CurrentMode == StringTable.Get(-2080724514))
				{
					PageProcessor.ShowMore = true;
					PageProcessor.ShowOK = true;
				}
			}
		}

		/// <summary>
		/// Sets mode `no` on each ImageSlot and ScaleItem among the first 92 elements; LoadLayout
		/// uses the same loop with 0.
		/// </summary>
		public void ApplyValueToInputs(Int32 no)
		{
			for (int i = 0; i < 92; i++)
			{
				if (elements[i] is ImageSlot)
				{
					((ImageSlot)elements[i]).SetMode(no);
				}
				else if (elements[i] is ScaleItem)
				{
					((ScaleItem)elements[i]).SetMode(no);
				}
			}
		}
	}
}
