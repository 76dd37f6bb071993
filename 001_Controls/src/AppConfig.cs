/*
 * Builds every screen of the application's flow in one pass, in the order they are added. That
 * order runs through a first screen, a terms screen, a name/phone/email form, a ten-item menu,
 * picker grids, timed and countdown screens and review and print screens. It ends with mail and
 * Facebook screens, message screens and then the custom, layout and extra screens. Each screen is
 * opened with Screens.AddScreen and filled with camera views, texts, inputs, pictures and buttons,
 * all placed from shared fields such as ScreenWidth, ScaleFactor, LayoutMode and the Preview
 * rectangle. The static LayoutX, LayoutY, LayoutWidth, LayoutHeight and TextSize fields are reused
 * as scratch values, so each is set just before it is read. BuildScreen brackets the work with
 * IsBuilding and SuppressRefresh and reports progress through ProgressForm.ProgressValue; in
 * portrait preview it swaps in a 1080x1920 size that it restores before SaveSettings, and
 * ReadTermsText supplies the terms text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.IO;
using System.Windows.Forms;
using App.Controls;

public static partial class AppConfig {
		public static void BuildScreen(bool reloading) {
			// One generator serves the whole build and is read only for the random rotation of
			// thumbnail pictures, so those tilts differ from one build to the next.
			System.Random ri = new Random();
			// These flags go up before any screen is added; IsBuilding and SuppressRefresh are
			// lowered only near the end, after links, sounds and the screen list are done, while
			// SettingsChanged stays set.
			SettingsChanged = true;
			IsBuilding = true;
			SuppressRefresh = true;
			// Stretch and mirror are saved before the portrait branch can clear them, so the
			// restore at the end brings back the user's values rather than the forced false.
			bool savedStretchDisplay = StretchDisplay;
			bool savedMirrorDisplay = MirrorDisplay;
			// Portrait preview lays every screen out on a fixed 1080x1920 surface; the real size
			// waits in SavedScreenWidth and SavedScreenHeight until the restore at the end of this
			// method.
			if (PortraitPreview) {
				SavedScreenWidth = ScreenWidth;
				SavedScreenHeight = ScreenHeight;
				ScreenWidth = 1080;
				ScreenHeight = 1920;
				StretchDisplay = false;
				MirrorDisplay = false;
			}
			// Derived after the portrait override so the halves match the surface being built:
			// 1080x1920 gives HalfWidth 540 and HalfHeight 960.
			HalfWidth = ScreenWidth / 2;
			HalfHeight = ScreenHeight / 2;
			// Font and colors are applied before the first MeasureText or MeasureLabel call below,
			// so every size measured in this build comes after them.
			ApplyFont(LocalizationHelper.GetString(388));
			InitializeColors();
			// Only a first build resets these text and style values; a reload keeps whatever the
			// previous build or the loaded settings left in them.
			if (!reloading) {
				PlaceholderText = BuildPlaceholderText(134);
				TextColor = Colors.White;
				ThemeName = string.Empty;
				DefaultCaption = StringTable.Get(-2080722975);
				MenuImageStyle = StringTable.Get(-2080721010);
			}
			// The wizard's build sets the print layout for its photo count; a run's first build keeps
			// the layout the settings hold.
			if (reloading) {
				LayoutDialog.ApplyPreset();
			}
			InitializeTimers();
			EnsureFolder(DataFolder);
			// Each list is cleared and then refilled from its default list in order, so a rebuild
			// does not stack a second copy of the defaults onto the items of the last build.
			ItemsA.Clear();
			for (int ii = 0; ii < System.Linq.Enumerable.Count(DefaultItemsA); ii++) {
				ItemsA.Add(DefaultItemsA[ii]);
			}
			ItemsB.Clear();
			for (int ii = 0; ii < System.Linq.Enumerable.Count(DefaultItemsB); ii++) {
				ItemsB.Add(DefaultItemsB[ii]);
			}
			ItemsC.Clear();
			for (int ii = 0; ii < System.Linq.Enumerable.Count(DefaultItemsC); ii++) {
				ItemsC.Add(DefaultItemsC[ii]);
			}
			ItemsD.Clear();
			for (int ii = 0; ii < System.Linq.Enumerable.Count(DefaultItemsD); ii++) {
				ItemsD.Add(DefaultItemsD[ii]);
			}

			// A custom background uses ThemeName as it is; otherwise a fixed table prefix goes in
			// front of it. Every screen below passes this same BackgroundName.
			if (UseCustomBackground) {
				BackgroundName = ThemeName;
			} else {
				BackgroundName = StringTable.Get(-2080720595) + ThemeName;
			}

			// The first screen; its timeout action is Next, set through Screens.Current right
			// after AddScreen opens it.
			Screens.AddScreen(StringTable.Get(-2080723021), ItemKind.Normal, Alignment.Center, BackgroundName, 60, 0, true, true, true);
			Screens.Current.SetTimeoutAction(ActionCode.Next);

			// In portrait preview the camera view and captions give way to a text sequence of
			// three table strings, one title line high and centred: HalfHeight 960 and a measured
			// height of 80 put it at y 880, 20 in from each side.
			if (PortraitPreview) {
				LayoutY = TitleTop;
				TextSize = MeasureText(StringTable.Get(-2080718905), TitleFontSize, false);
				Screens.AddTextSequence(
					new List<string>() {
						StringTable.Get(-2080721334),
						StringTable.Get(-2080721374),
						StringTable.Get(-2080721385)}, 20, HalfHeight - TextSize.Height, ScreenWidth - 40, TextSize.Height, TitleFontSize, false, 33, 1, 4);
			} else {
				Screens.AddCameraView(
					ElementKind.Generic,
					PreviewLeft,
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
				// The placeholder text is measured at its natural size; layout mode 4 puts it
				// three text heights above the bottom (ScreenHeight 1080 and height 50 give y
				// 930), and every other mode puts it at TitleTop.
				TextSize = MeasureText(PlaceholderText, 0, false);
				if (LayoutMode == 4) {
					LayoutY = ScreenHeight - (TextSize.Height * 3f);
				} else {
					LayoutY = TitleTop;
				}
				Screens.AddText(
					ElementKind.Generic,
					-1,
					false,
					PlaceholderText,
					TextLeft,
					LayoutY,
					TextSize.Width,
					TextSize.Height,
					0, 4, false, ActionCode.Nothing);
				// The title's height is kept because TextSize is overwritten by the next
				// measurement, and the caption goes directly below the title at TitleTop plus this
				// height.
				double titleHeight = TextSize.Height;
				TextSize = MeasureLabel(0, true, ActionCode.Nothing, 0, false);
				Screens.AddText(
					ElementKind.Caption,
					0,
					true,
					string.Empty,
					TextLeft,
					TitleTop + titleHeight,
					TextSize.Width,
					TextSize.Height,
					0, 4, false, ActionCode.Nothing);
			}
			AddCommonElements();

			AddNavigationButtons(true, true, true, false);

			// The whole terms file is read at build time, as item -99 reads it.
			string AD1_Code_input_hint_tip = ReadTermsText();

			// Progress climbs mostly in steps of five as screens are added and reaches 100 only
			// after the last screen, links and sounds are done.
			ProgressForm.ProgressValue = 5;
			Screens.AddScreen(StringTable.Get(-2080723009), ItemKind.Interactive, Alignment.Center, BackgroundName, 300, 0, true, true, true);
			// The terms box spans the screen width less 100*ScaleFactor on each side and is
			// 400*ScaleFactor tall.
			Screens.AddText(
				ElementKind.Text,
				-99,
				false,
				AD1_Code_input_hint_tip,
				(100 * ScaleFactor),
				(100 * ScaleFactor),
				ScreenWidth - (200 * ScaleFactor), (400 * ScaleFactor), 18, 4, false, ActionCode.Nothing);
			// Two answer buttons straddle the centre, the first starting 250*ScaleFactor left of
			// HalfWidth and the second 170*ScaleFactor right of it; the later Redo/Keep and No/Yes
			// pairs use the same offsets.
			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Disagree, 69, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Agree, 70, ElementKind.None, ElementKind.Text);
			AddNavigationButtons(true, true, false, false);

			ProgressForm.ProgressValue = 10;
			Screens.AddScreen(StringTable.Get(-2080723027), ItemKind.Interactive, Alignment.Center, BackgroundName, 300, 0, true, true, true);
			// One label measurement sets the row height for the whole form, and labels and inputs
			// stack in multiples of it from 30*ScaleFactor. With height 50 and ScaleFactor 1 the
			// rows are: name label 30, name input 80, phone label 155, phone input 205, email
			// label 280 and email input 330, leaving half a row between pairs.
			TextSize = MeasureLabel(75, false, ActionCode.Nothing, 0, false);
			// HalfWidth minus 300*ScaleFactor with a width of 600*ScaleFactor centres each field:
			// HalfWidth 960 and ScaleFactor 1 run it from 660 to 1260.
			Screens.AddText(
				ElementKind.NameLabel,
				75,
				false,
				string.Empty,
				HalfWidth - (300 * ScaleFactor),
				(30 * ScaleFactor),
				600 * ScaleFactor,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(
				ElementKind.NameInput,
				(HalfWidth - (300 * ScaleFactor)),
				(30 * ScaleFactor) + TextSize.Height,
				600 * ScaleFactor,
				TextSize.Height, InputStyle, 0, 0, 1);
			Screens.AddText(
				ElementKind.PhoneLabel,
				123,
				false,
				string.Empty,
				HalfWidth - (300 * ScaleFactor),
				(30 * ScaleFactor) + (TextSize.Height * 2.5),
				600 * ScaleFactor,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(
				ElementKind.PhoneInput,
				(HalfWidth - (300 * ScaleFactor)),
				(30 * ScaleFactor) + (TextSize.Height * 3.5),
				600 * ScaleFactor,
				TextSize.Height, InputStyle, 0, 0, 1);
			Screens.AddText(
				ElementKind.EmailLabel,
				76,
				false,
				string.Empty,
				HalfWidth - (300 * ScaleFactor),
				(30 * ScaleFactor) + (TextSize.Height * 5f),
				600 * ScaleFactor, TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(ElementKind.EmailInput,
					(HalfWidth - (300 * ScaleFactor)),
					(30 * ScaleFactor) + (TextSize.Height * 6f),
					600 * ScaleFactor,
					TextSize.Height, InputStyle, 0, 0, 1);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-2,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			// RequiresInput and AutoAdvance are set on the form screen just opened, before
			// AddNavigationButtons closes it; later input screens repeat this pair, with
			// AutoAdvance false on the Redo/Keep screens.
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;
			AddNavigationButtons(true, true, false, true);

			ProgressForm.ProgressValue = 15;
			Screens.AddScreen(StringTable.Get(-2080723072), ItemKind.Interactive, Alignment.Center, BackgroundName, 300, 0, true, true, true);
			// The menu screen: a caption on the bottom line, then ten icon buttons with labels,
			// laid out two per row.
			TextSize = MeasureLabel(100, true, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				100,
				true,
				string.Empty,
				CenteredTextLeft,
				ScreenHeight - TextSize.Height,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			// The left column's icon is centred on the quarter line: ScreenWidth 1920 and
			// ButtonSize 100 give LayoutX 430.
			LayoutX = (ScreenWidth / 4d) - (ButtonSize / 2d);
			LayoutY = 40 * ScaleFactor;
			int j = 0;
			// The if-chain maps index 0 to 9 onto Menu_Item_1 to Menu_Item_10, and label numbers
			// run 124 + i, so each item and its label stay paired.
			for (int i = 0; i < 10; i++) {
				ActionCode button = ActionCode.Nothing;
				if (i == 0) {
					button = ActionCode.Menu_Item_1;
				} else if (i == 1) {
					button = ActionCode.Menu_Item_2;
				} else if (i == 2) {
					button = ActionCode.Menu_Item_3;
				} else if (i == 3) {
					button = ActionCode.Menu_Item_4;
				} else if (i == 4) {
					button = ActionCode.Menu_Item_5;
				} else if (i == 5) {
					button = ActionCode.Menu_Item_6;
				} else if (i == 6) {
					button = ActionCode.Menu_Item_7;
				} else if (i == 7) {
					button = ActionCode.Menu_Item_8;
				} else if (i == 8) {
					button = ActionCode.Menu_Item_9;
				} else if (i == 9) {
					button = ActionCode.Menu_Item_10;
				}
				Screens.AddImageButton(ElementKind.MenuIcon, MenuImageStyle, string.Empty, button, LayoutX, LayoutY, ButtonSize, ButtonSize);
				// Each label is measured for its own text and placed 10 units right of its icon,
				// vertically centred on it: ButtonSize 100 and a label height of 40 give an offset
				// of 30.
				TextSize = MeasureLabel(124 + i, false, button, 0, false);
				Screens.AddText(ElementKind.MenuText, 124 + i, false, string.Empty, LayoutX + ButtonSize + 10d,
						LayoutY + (ButtonSize - TextSize.Height) / 2, TextSize.Width, TextSize.Height, 0, 3, false, button);
				// j alternates the column. After a left item, LayoutX mirrors the left position,
				// reduced by the width of the label just measured: ScreenWidth 1920, LayoutX 430,
				// ButtonSize 100 and width 300 start the right item at 1090. After a right item,
				// LayoutX returns to the left column and LayoutY drops one button plus one label
				// height, so ten items make five rows.
				j++;
				if (j == 1) {
					LayoutX = ScreenWidth - LayoutX - ButtonSize - TextSize.Width;
				} else if (j == 2) {
					j = 0;
					LayoutX = (ScreenWidth / 4d) - (ButtonSize / 2d);
					LayoutY += ButtonSize + (TextSize.Height);
				}
			}
			AddNavigationButtons(true, true, false, false);

			ProgressForm.ProgressValue = 20;
			// The choice screen: a camera view unless in portrait preview, a caption, then five
			// icon buttons whose places depend on LayoutMode.
			Screens.AddScreen(StringTable.Get(-2080723343), ItemKind.Interactive, Alignment.Center, BackgroundName, 60, 0, true, true, true);
			if (!PortraitPreview) {
				Screens.AddCameraView(
					ElementKind.Generic,
					PreviewLeft,
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
			}
			TextSize = MeasureLabel(6, true, ActionCode.Nothing, 0, false);
			// Modes 1 and 4 put the caption at TitleTop and other modes 20*ScaleFactor from the
			// top; LayoutY then moves below the caption for the stacked layout.
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutY = TitleTop;
			} else {
				LayoutY = 20 * ScaleFactor;
			}
			Screens.AddText(
				ElementKind.Caption,
				6,
				true,
				string.Empty,
				TextLeft,
				LayoutY,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			LayoutY += TextSize.Height;

			// Modes 1 and 4 set the buttons out in pairs: Video and Photo in one row, Message and
			// Question one step lower, and Karaoke alone near the top-left corner. The pairs
			// alternate x between HalfWidth minus 460 and HalfWidth plus 100 (times ScaleFactor).
			// Their first row sits 1.5 button-plus-label heights above the bottom: ScreenHeight
			// 1080, ButtonSize 150 and label 50 give y 780. Modes 2 and 3 stack all five in one
			// column, each a button plus ButtonSpacing below the last, in the right half for mode
			// 2 and at the left edge for mode 3.
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = HalfWidth - 460 * ScaleFactor;
				LayoutY = ScreenHeight - ((ButtonSize + TextSize.Height) * 1.5);
			} else if (LayoutMode == 2) {
				LayoutX = HalfWidth + 20 * ScaleFactor;
			} else if (LayoutMode == 3) {
				LayoutX = 20 * ScaleFactor;
			}
			AddButton(-1, -1, ActionCode.Video, 60, ElementKind.VideoIcon, ElementKind.VideoText);

			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = HalfWidth + 100 * ScaleFactor;
			} else {
				LayoutY += ButtonSize + ButtonSpacing;
			}
			// A setup with PhotoCount 1 shows label 61 on the Photo button; any other PhotoCount
			// shows label 62.
			int index = 62;
			if (PhotoCount == 1) {
				index = 61;
			}
			AddButton(-1, -1, ActionCode.Photo, index, ElementKind.PhotoIcon, ElementKind.PhotoText);

			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = HalfWidth - 460 * ScaleFactor;
			}
			LayoutY += ButtonSize + ButtonSpacing;
			AddButton(-1, -1, ActionCode.Message, 63, ElementKind.MessageIcon, ElementKind.MessageText);

			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = HalfWidth + 100 * ScaleFactor;
			} else {
				LayoutY += ButtonSize + ButtonSpacing;
			}
			AddButton(-1, -1, ActionCode.Question, 64, ElementKind.QuestionIcon, ElementKind.QuestionText);

			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = 10 * ScaleFactor;
				LayoutY = 50 * ScaleFactor;
			} else {
				LayoutY += ButtonSize + ButtonSpacing;
			}
			AddButton(-1, -1, ActionCode.Karaoke, 150, ElementKind.KaraokeIcon, ElementKind.KaraokeText);
			AddNavigationButtons(true, true, false, false);

			ProgressForm.ProgressValue = 25;
			// The first picker screen: a camera view behind a symbol grid, a hint caption, a
			// second caption, paging buttons and OK.
			Screens.AddScreen(StringTable.Get(-2080723352), ItemKind.Interactive, Alignment.Center, BackgroundName, 60, 0, true, true, true);

			Screens.AddCameraView(ElementKind.Decoration, PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, FrameStyle, true);
			TextSize = MeasureLabel(160, false, ActionCode.Nothing, 0, false);
			// In mode 1 the hint is boxed into the strip left of the preview, PreviewLeft wide and
			// three lines tall, instead of taking its measured size.
			if (LayoutMode == 1) {
				LayoutWidth = PreviewLeft;
				LayoutHeight = (TextSize.Height * 3f);
			} else {
				LayoutWidth = TextSize.Width;
				LayoutHeight = TextSize.Height;
			}

			Screens.AddText(
				ElementKind.Caption,
				160,
				false,
				string.Empty,
				10 * ScaleFactor,
				20 * ScaleFactor,
				LayoutWidth,
				LayoutHeight, 0, 0, false, ActionCode.Nothing);

			// Modes 1 and 4 centre this caption at TitleTop; other modes put it at TextLeft, 50
			// down.
			TextSize = MeasureLabel(100, true, ActionCode.Nothing, 0, false);
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = CenteredTextLeft;
				LayoutY = TitleTop;
			} else {
				LayoutX = TextLeft;
				LayoutY = 50;
			}
			Screens.AddText(
				ElementKind.Caption,
				100,
				true,
				string.Empty,
				LayoutX,
				LayoutY,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			// SetGridArea is called before the Grid values are read for the grid below; the next
			// picker makes the same call with false, and the text grid with true.
			SetGridArea(false);
			ThumbnailGenerator selSymbols = Screens.AddSymbolGrid(
				ElementKind.StickerPicker, GridLeft, GridTop, GridWidth, GridHeight);
			// What MainWindow.HandleCommand does with a pick, by screen: this one plays the picked
			// background (the window keeps one grid, so each screen sets its own).
			selSymbols.ItemType = ItemKind.Preview;
			// Columns, rows and spacing are set after the grid is created; the spacing is cast to
			// int, so a ScaleFactor of 1.5 gives 37.
			selSymbols.SetColumns(GridColumns);
			selSymbols.SetRows(GridRows);
			selSymbols.SetSpacing((int)(25 * ScaleFactor));
			// Previous, Next and OK share the bottom row: Previous at 220*ScaleFactor, Next at
			// 600*ScaleFactor, and OK a button's width plus 150*ScaleFactor in from the right
			// edge.
			AddButton(220 * ScaleFactor, -2,
				ActionCode.Previous_Item, 156, ElementKind.None, ElementKind.Text);

			AddButton(600 * ScaleFactor, -1,
				ActionCode.Next_Item, 157, ElementKind.None, ElementKind.Text);

			AddButton(ScreenWidth - (150 * ScaleFactor) - (ButtonSize), -1, ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			// RestoreSelections runs after the grid and its buttons are on the screen, which is
			// still open.
			RestoreSelections();
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;

			AddNavigationButtons(true, true, true, false);

			ProgressForm.ProgressValue = 30;
			// The second picker follows the same steps as the first, with caption 161 and a frame
			// grid.
			Screens.AddScreen(StringTable.Get(-2080723391), ItemKind.Interactive, Alignment.Center, BackgroundName, 60, 0, true, true, true);

			Screens.AddCameraView(ElementKind.Decoration, PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, FrameStyle, true);
			TextSize = MeasureLabel(161, false, ActionCode.Nothing, 0, false);
			if (LayoutMode == 1) {
				LayoutWidth = PreviewLeft;
				LayoutHeight = (TextSize.Height * 3f);
			} else {
				LayoutWidth = TextSize.Width;
				LayoutHeight = TextSize.Height;
			}

			Screens.AddText(
				ElementKind.Caption,
				161,
				false,
				string.Empty,
				10 * ScaleFactor,
				20 * ScaleFactor,
				LayoutWidth,
				LayoutHeight, 0, 0, false, ActionCode.Nothing);

			TextSize = MeasureLabel(100, true, ActionCode.Nothing, 0, false);
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = CenteredTextLeft;
				LayoutY = TitleTop;
			} else {
				LayoutX = TextLeft;
				LayoutY = 50 * ScaleFactor;
			}
			Screens.AddText(
				ElementKind.Caption,
				100,
				true,
				string.Empty,
				LayoutX,
				LayoutY,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			SetGridArea(false);
			selSymbols = Screens.AddSymbolGrid(
				ElementKind.FramePicker, GridLeft, GridTop, GridWidth, GridHeight);
			// A pick here becomes the current photo.
			selSymbols.ItemType = ItemKind.Phototarget;
			selSymbols.SetColumns(GridColumns);
			selSymbols.SetRows(GridRows);
			selSymbols.SetSpacing((int)(25 * ScaleFactor));
			AddButton(220 * ScaleFactor, -2,
				ActionCode.Previous_Item, 156, ElementKind.None, ElementKind.Text);

			AddButton(600 * ScaleFactor, -1,
				ActionCode.Next_Item, 157, ElementKind.None, ElementKind.Text);

			AddButton(ScreenWidth - (150 * ScaleFactor) - (ButtonSize), -1, ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			RestoreSelections();
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;

			AddNavigationButtons(true, true, true, false);

			ProgressForm.ProgressValue = 35;
			// The song screen has no camera view; its text grid starts below the title and reaches
			// down to three text lines above the bottom, less 10.
			Screens.AddScreen(StringTable.Get(-2080723402), ItemKind.Interactive, Alignment.Center, BackgroundName, 60, 0, true, true, true);

			TextSize = MeasureLabel(162, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				162,
				false,
				string.Empty,
				CenteredTextLeft,
				10 * ScaleFactor,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			SetGridArea(true);
			TextBlock2 textGrid = Screens.AddTextGrid(
				ElementKind.KeyboardPanel,
				GridLeft,
				10 * ScaleFactor + TextSize.Height,
				GridWidth,
				(ScreenHeight - (TextSize.Height * 3f)) - 10);
			// The karaoke screen (GetInitialState): a pick is the song's title.
			textGrid.ItemType = ItemKind.Phototargeta;
			// The text grid holds six columns in a single row.
			textGrid.SetColumns(6);
			textGrid.SetRows(1);
			textGrid.SetSpacing((int)(25 * ScaleFactor));

			// Here caption 100 sits two lines above the bottom, and the paging buttons use labels
			// 158 and 159 instead of 156 and 157.
			TextSize = MeasureLabel(100, true, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				100,
				true,
				string.Empty,
				CenteredTextLeft,
				ScreenHeight - (TextSize.Height * 2f),
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddButton(220 * ScaleFactor, -2,
				ActionCode.Previous_Item, 158, ElementKind.None, ElementKind.Text);

			AddButton(600 * ScaleFactor, -1,
				ActionCode.Next_Item, 159, ElementKind.None, ElementKind.Text);

			AddButton(ScreenWidth - (150 * ScaleFactor) - (ButtonSize), -1, ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			RestoreSelections();
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;

			AddNavigationButtons(true, true, true, false);

			ProgressForm.ProgressValue = 40;
			// A timed screen. In portrait preview its camera view goes to y minus PreviewHeight
			// minus 50, wholly above the top edge; landscape uses the usual preview rectangle.
			Screens.AddScreen(StringTable.Get(-2080723413), ItemKind.Timed, Alignment.Center, BackgroundName, 2, 0, true, true, true);
			if (PortraitPreview) {
				Screens.AddCameraView(ElementKind.Generic, PreviewLeft, (-PreviewHeight) - 50, PreviewWidth,
						PreviewHeight, FrameStyle, true);
			} else {
				Screens.AddCameraView(ElementKind.Generic, PreviewLeft, PreviewTop, PreviewWidth,
						PreviewHeight, FrameStyle, true);
			}
			TextSize = MeasureLabel(79, false, ActionCode.Nothing, TitleFontSize, false);
			Screens.AddText(
				ElementKind.Caption,
				79,
				false,
				string.Empty,
				TextLeft,
				TitleTop + (50 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, TitleFontSize, 4, false, ActionCode.Nothing);

			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 45;
			// The counter screen. Its counter gets the value 3, font size 200 and the height of a
			// measured sample string, and is vertically centred in the preview: PreviewTop 100,
			// PreviewHeight 600 and height 240 put it at y 280. It is given a fade-in of 0.2 and a
			// fade-out of 0.3.
			Screens.AddScreen(StringTable.Get(-2080723429), ItemKind.Timed, Alignment.Tile, BackgroundName, 0, 0, true, true, true);
			if (!PortraitPreview) {
				Screens.AddCameraView(ElementKind.Generic, PreviewLeft, PreviewTop, PreviewWidth,
						PreviewHeight, FrameStyle, true);
			}
			TextSize = MeasureString(StringTable.Get(-2080721165), 200);
			BaseItem element = Screens.AddCounter(ElementKind.Decoration, 3, PreviewLeft, PreviewTop + (PreviewHeight - TextSize.Height) / 2,
					PreviewWidth, TextSize.Height, 200);
			element.SetFadeInTime(0.2);
			element.SetFadeOutTime(0.3);
			element.SetShadowDepth(38);

			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 50;
			// This screen advances on timeout; mode 4 moves its caption two lines above the
			// bottom, and other modes use TitleTop.
			Screens.AddScreen(StringTable.Get(-2080723225), ItemKind.Normal, Alignment.Tile, BackgroundName, 0, 0, true, true, true);
			Screens.Current.SetTimeoutAction(ActionCode.Next);
			Screens.AddCameraView(
				ElementKind.Generic,
				PreviewLeft,
				PreviewTop,
				PreviewWidth,
				PreviewHeight,
				FrameStyle, true);
			TextSize = MeasureLabel(80, false, ActionCode.Nothing, TitleFontSize, false);
			if (LayoutMode == 4) {
				LayoutY = ScreenHeight - (TextSize.Height * 2f);
			} else {
				LayoutY = TitleTop;
			}
			element = Screens.AddText(
				ElementKind.Caption,
				80,
				false,
				string.Empty,
				TextLeft,
				LayoutY,
				TextSize.Width,
				TextSize.Height, TitleFontSize, 4, false, ActionCode.Nothing);

			// The counter box is as wide as CountdownSeconds printed at title size and set against
			// the preview's top-right corner, so a two-digit value gets a wider box that still
			// ends at the preview's right edge.
			TextSize = MeasureString(CountdownSeconds.ToString(), TitleFontSize);

			element = Screens.AddCounter(
				ElementKind.Decoration,
				CountdownSeconds,
				PreviewLeft + PreviewWidth - TextSize.Width,
				PreviewTop,
				TextSize.Width,
				TextSize.Height, TitleFontSize);
			element.SetShadowDepth(18);
			// Caption 54 sits on the bottom line, TextSize.Height up from the screen's bottom.
			TextSize = MeasureLabel(54, true, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				54,
				true,
				string.Empty,
				TextLeft,
				ScreenHeight - (TextSize.Height),
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddCommonElements();
			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 55;
			// Camera and video side by side. Mode 4 keeps the camera in the preview rectangle and
			// adds a 320x240 (times ScaleFactor) video 10 in from the top-right corner. Mode 3
			// centres the camera in the right half and the video in the left, and other modes swap
			// them: ScreenWidth 1920 and PreviewWidth 800 give x 80 for the left half and 1040 for
			// the right.
			Screens.AddScreen(StringTable.Get(-2080723238), ItemKind.Normal, Alignment.Stretch, BackgroundName, 0, 0, true, true, true);
			Screens.Current.SetTimeoutAction(ActionCode.Next);
			if (LayoutMode == 4) {
				Screens.AddCameraView(
					ElementKind.Generic,
					PreviewLeft,
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
				Screens.AddMediaView(
					ElementKind.VideoPlayback,
					ScreenWidth - (330 * ScaleFactor),
					10 * ScaleFactor,
					320 * ScaleFactor,
					240 * ScaleFactor, "",
					FrameStyle);
			} else if (LayoutMode == 3) {
				Screens.AddCameraView(
					ElementKind.Generic,
					(ScreenWidth * 3 / 4) - (PreviewWidth / 2),
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
				Screens.AddMediaView(
					ElementKind.VideoPlayback,
					(ScreenWidth / 4) - (PreviewWidth / 2),
					PreviewTop,
					PreviewWidth,
					PreviewHeight, "",
					FrameStyle);
			} else {
				Screens.AddCameraView(
					ElementKind.Generic,
					(ScreenWidth / 4) - (PreviewWidth / 2),
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
				Screens.AddMediaView(
					ElementKind.VideoPlayback,
					(ScreenWidth * 3 / 4) - (PreviewWidth / 2),
					PreviewTop,
					PreviewWidth,
					PreviewHeight, "",
					FrameStyle);
			}

			// Modes 1 and 4 put caption 143 at TitleTop; other modes align its bottom with the
			// preview's bottom edge.
			TextSize = MeasureLabel(143, false, ActionCode.Nothing, TitleFontSize, false);
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutY = TitleTop;
			} else {
				LayoutY = PreviewTop + PreviewHeight - TextSize.Height;
			}

			Screens.AddText(
				ElementKind.Caption,
				143,
				false,
				string.Empty,
				CenteredTextLeft,
				LayoutY,
				TextSize.Width,
				TextSize.Height, TitleFontSize, 4, false, ActionCode.Nothing);

			string countdownText = CountdownSeconds.ToString();
			TextSize = MeasureString(countdownText, TitleFontSize);

			TextSize = MeasureLabel(54, true, ActionCode.Nothing, 0, true);
			Screens.AddText(
				ElementKind.Caption,
				54,
				true,
				string.Empty,
				TextLeft,
				ScreenHeight - (TextSize.Height),
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddCommonElements();
			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 60;
			// A timed screen whose background image is a file under ResourceFolder; portrait
			// preview shows a text sequence instead of the camera view and caption.
			Screens.AddScreen(StringTable.Get(-2080723249), ItemKind.Timed, Alignment.Center, BackgroundName, 2, 0, true, true, true);
			Screens.Current.UseBackgroundImage(true);
			Screens.Current.SetBackgroundImage(ResourceFolder + StringTable.Get(-2080721156));
			if (PortraitPreview) {
				TextSize = MeasureText(StringTable.Get(-2080718905), TitleFontSize, false);
				Screens.AddTextSequence(
					new List<string>() {
							StringTable.Get(-2080721171),
							StringTable.Get(-2080721190),
							StringTable.Get(-2080721203)
					}, 20, HalfHeight - TextSize.Height, ScreenWidth - 40, TextSize.Height, TitleFontSize, true, 0, 0.1, 1);
			} else {
				Screens.AddCameraView(
					ElementKind.Generic,
					PreviewLeft,
					PreviewTop,
					PreviewWidth,
					PreviewHeight,
					FrameStyle, true);
				TextSize = MeasureLabel(135, false, ActionCode.Nothing, TitleFontSize, false);
				// Caption 135 sits on the bottom line in mode 4 and at the vertical middle
				// otherwise.
				if (LayoutMode == 4) {
					LayoutY = ScreenHeight - (TextSize.Height);
				} else {
					LayoutY = ScreenHeight / 2;
				}
				Screens.AddText(
					ElementKind.Generic,
					135,
					false,
					string.Empty,
					TextLeft,
					LayoutY,
					TextSize.Width,
					TextSize.Height, TitleFontSize, 4, false, ActionCode.Nothing);
			}

			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 65;
			// Video and review screens come from their own builders between these two progress
			// marks, so they fall between the screen above and the message screen below.
			BuildVideoScreens();

			ProgressForm.ProgressValue = 70;
			BuildReviewScreens();

			ProgressForm.ProgressValue = 72;
			// The message form: a tall message input below label 77, then name and phone fields at
			// fixed rows 420 and 560 (times ScaleFactor), each input one label height below its
			// label and 65*ScaleFactor tall.
			Screens.AddScreen(
				StringTable.Get(-2080723308),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName,
				300,
				0,
				true, true, true);
			TextSize = MeasureLabel(77, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Decoration,
				77,
				false,
				string.Empty,
				(100 * ScaleFactor),
				(50 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);

			Screens.AddInput(
				ElementKind.MessageInput,
				(100 * ScaleFactor),
				(50 * ScaleFactor) + TextSize.Height,
				ScreenWidth - (200 * ScaleFactor),
				(300 * ScaleFactor), InputStyle, 0, 0, 999);

			Screens.AddText(
				ElementKind.NameLabel,
				75,
				false,
				string.Empty,
				(100 * ScaleFactor),
				(420 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(
				ElementKind.NameInput,
				(100 * ScaleFactor),
				(420 * ScaleFactor) + TextSize.Height,
				(600 * ScaleFactor),
				(65 * ScaleFactor), InputStyle, 0, 0, 1);

			Screens.AddText(
				ElementKind.PhoneLabel,
				123,
				false,
				string.Empty,
				(100 * ScaleFactor),
				(560 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(
				ElementKind.PhoneInput,
				(100 * ScaleFactor),
				(560 * ScaleFactor) + TextSize.Height,
				(600 * ScaleFactor),
				(65 * ScaleFactor), InputStyle, 0, 0, 1);

			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-2,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;

			AddNavigationButtons(true, false, false, true);

			ProgressForm.ProgressValue = 75;
			// The review screen: camera view, caption, counter and bottom caption marked as review
			// items, then a question text box, a review label, a comment input and OK.
			Screens.AddScreen(StringTable.Get(-2080723206), ItemKind.Normal, Alignment.Tile, BackgroundName, 0, 0, true, true, true);
			Screens.Current.SetTimeoutAction(ActionCode.Next);
			Screens.AddCameraView(
				ElementKind.ReviewItem,
				PreviewLeft,
				PreviewTop,
				PreviewWidth,
				PreviewHeight,
				FrameStyle, true);

			TextSize = MeasureLabel(80, false, ActionCode.Nothing, 0, false);
			element = Screens.AddText(
				ElementKind.ReviewItem,
				80,
				false,
				string.Empty,
				PreviewLeft,
				PreviewTop + PreviewHeight - TextSize.Height,
				PreviewWidth,
				PreviewHeight, 0, 4, false, ActionCode.Nothing);

			TextSize = MeasureString(CountdownSeconds.ToString(), TitleFontSize);

			element = Screens.AddCounter(
				ElementKind.ReviewItem,
				CountdownSeconds,
				PreviewLeft + PreviewWidth - TextSize.Width,
				PreviewTop,
				TextSize.Width,
				TextSize.Height, TitleFontSize);
			element.SetShadowDepth(18);

			TextSize = MeasureLabel(42, true, ActionCode.Nothing, 0, false);

			TextSize = MeasureString(StringTable.Get(-2080721246), 0);
			// Modes 1 and 4 give the question box the full width less 40 on each side, from one
			// line below TitleTop down to two lines above the bottom. Other modes give it half the
			// screen from 20 down, moved into the right half in mode 2; ScreenHeight 1080, a 40
			// line and ScaleFactor 1 make it 980 tall there.
			if (LayoutMode == 1 || LayoutMode == 4) {
				LayoutX = 40 * ScaleFactor;
				LayoutY = TitleTop + TextSize.Height;
				LayoutWidth = ScreenWidth - (80 * ScaleFactor);
				LayoutHeight = ScreenHeight - TitleTop - (TextSize.Height * 2f);
			} else {
				LayoutX = 10 * ScaleFactor;
				if (LayoutMode == 2) {
					LayoutX += HalfWidth;
				}
				LayoutY = 20 * ScaleFactor;
				LayoutWidth = HalfWidth;
				LayoutHeight = ScreenHeight - (TextSize.Height * 2) - (20 * ScaleFactor);
			}
			Screens.AddText(
				ElementKind.QuestionText,
				-3,
				false,
				string.Empty,
				LayoutX,
				LayoutY,
				LayoutWidth,
				LayoutHeight, 0, 4, false, ActionCode.Nothing);

			TextSize = MeasureLabel(54, true, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.ReviewItem,
				54,
				true,
				string.Empty,
				TextLeft,
				ScreenHeight - TextSize.Height,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			TextSize = MeasureLabel(109, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.ReviewText,
				109,
				false,
				string.Empty,
				(100 * ScaleFactor),
				(50 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);

			Screens.AddInput(
				ElementKind.CommentInput,
				(100 * ScaleFactor),
				(50 * ScaleFactor) + TextSize.Height,
				ScreenWidth - (200 * ScaleFactor), (300 * ScaleFactor), InputStyle, 0, 0, 999);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-2,
				ActionCode.OK, 66,
				ElementKind.None,
				ElementKind.ReviewText);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;

			AddNavigationButtons(
				true, false, true, true);

			ProgressForm.ProgressValue = 80;
			// A photo display with Redo, Keep and OK; AutoAdvance is off here, unlike on the form
			// screens.
			Screens.AddScreen(
				StringTable.Get(-2080723321),
				ItemKind.Normal,
				Alignment.Stretch,
				BackgroundName, 0, 60, true, true, true);
			element = Screens.AddMediaView(ElementKind.PhotoDisplay,
					PreviewLeft, PreviewTop, PreviewWidth, PreviewHeight, "", FrameStyle);
			element.SetDisplayMode(1);
			TextSize = MeasureLabel(81, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				81,
				false,
				string.Empty,
				TextLeft,
				TitleTop,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);
			AddButton(
				ScreenWidth - (150 * ScaleFactor) - (ButtonSize),
				-1,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = false;
			AddNavigationButtons(true, false, true, false);

			ProgressForm.ProgressValue = 85;
			// FitSize writes PhotoWidth and PhotoHeight, fitting the output size into 90% of the
			// width and 9/20 of the height; ScreenHeight 1920 gives a height limit of 864. The
			// print screen and the collage screen below both size their pictures from these two
			// values.
			FitSize(
				GetOutputWidth(),
				GetOutputHeight(),
				ScreenWidth * .9,
				ScreenHeight * 9 / 20,
				out PhotoWidth,
				out PhotoHeight);
			Screens.AddScreen(
				StringTable.Get(-2080724616),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName, 4, 60, true, true, true);
			// The print preview picture is centred horizontally, 20 from the top; in landscape,
			// label 82 goes one line below it.
			element = Screens.AddPicture(ElementKind.PrintPreview,
					string.Empty,
					(ScreenWidth - PhotoWidth) / 2,
					20,
					PhotoWidth,
					PhotoHeight, FrameStyle, 1);

			if (PortraitPreview) {
				TextSize = MeasureText(StringTable.Get(-2080718905), TitleFontSize, false);
				Screens.AddTextSequence(
					new List<string>() {
							StringTable.Get(-2080721237),
							StringTable.Get(-2080721250),
							StringTable.Get(-2080722574)
					}, 20, HalfHeight - TextSize.Height, ScreenWidth - 40, TextSize.Height, TitleFontSize, true, 32, 1, 1);
			} else {
				TextSize = MeasureLabel(82, false, ActionCode.Nothing, 0, false);
				Screens.AddText(
					ElementKind.PrintText,
					82,
					false,
					string.Empty,
					CenteredTextLeft,
					20 * ScaleFactor + PhotoHeight + TextSize.Height,
					TextSize.Width,
					TextSize.Height, 0, 4, false, ActionCode.Nothing);
			}

			if (PortraitPreview) {
				// Portrait preview scatters ten thumbnails, a third of the photo size, across
				// three columns. Per column, x steps by a third of ScreenWidth, and per row y
				// steps by a quarter of PhotoHeight. Items 0-2, 3-5 and 6-8 fill three rows and
				// item 9 starts a fourth.
				double startX = (ScreenWidth - PhotoWidth) / 6;
				double startY = HalfHeight + 200;
				for (int i = 0; i < 10; i++) {
					double x = startX + (i % 3) * ScreenWidth / 3;
					double y = startY + (i / 3) * PhotoHeight / 4;
					element = Screens.AddPicture(
						ElementKind.Generic,
						"",
						x,
						y,
						PhotoWidth / 3,
						PhotoHeight / 3,
						FrameStyle, 2 + i);
					// Even items tilt one way and odd items the other; Random.Next excludes its
					// upper bound, so the angles run from -25 to -11 and from 10 to 24.
					if (i % 2 == 0) {
						element.SetRotation(ri.Next(-25, -10));
					}
					else {
						element.SetRotation(ri.Next(10, 25));
					}
				}
			} else {
				// Landscape puts five thumbnails in each side margin, with the left column centred
				// in its margin: ScreenWidth 1920 and PhotoWidth 900 give a 510 margin, so x is
				// (510 minus 300) / 2 = 105.
				int count = 5;
				double x = ((ScreenWidth - PhotoWidth) / 2 - (PhotoWidth / 3)) / 2;
				double y = (20 * ScaleFactor);
				for (int i = 0; i < count; i++) {
					element = Screens.AddPicture(
						ElementKind.Generic,
						"",
						x,
						y,
						PhotoWidth / 3,
						PhotoHeight / 3,
						FrameStyle, 2 + i);
					// Each row moves down 20*ScaleFactor plus a third of PhotoHeight; the cast to
					// int comes before the division, so PhotoHeight 601 steps by 200.
					y += (20 * ScaleFactor) + ((int)PhotoHeight / 3);
				}


				// The right column mirrors the left: 1920 minus 105 minus 300 gives 1515. Its
				// pictures take numbers 7 to 11, after 2 to 6 on the left.
				x = (ScreenWidth - x - (PhotoWidth / 3));
				y = (20 * ScaleFactor);
				for (int i = 0; i < count; i++) {
					element = Screens.AddPicture(
						ElementKind.Generic,
						"",
						x,
						y,
						PhotoWidth / 3,
						PhotoHeight / 3,
						FrameStyle, 7 + i);
					y += (20 * ScaleFactor) + ((int)PhotoHeight / 3);
				}
			}

			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);

			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);

			AddButton(
				ScreenWidth - (150 * ScaleFactor) - (ButtonSize),
				-1,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = false;

			AddNavigationButtons(
				true, false, true, false);

			// A notes screen: label 83, and two lines below it a notes input 400*ScaleFactor tall
			// across the screen width less 200*ScaleFactor.
			Screens.AddScreen(
				StringTable.Get(-2080724631),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName, 4, 60, true, true, true);
			TextSize = MeasureLabel(83, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				83,
				false,
				string.Empty,
				(100 * ScaleFactor),
				(100 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);

			Screens.AddInput(
				ElementKind.Notes,
				( 100 * ScaleFactor),
				( 100 * ScaleFactor) + (TextSize.Height * 2f),
				ScreenWidth - (200 * ScaleFactor), (400 * ScaleFactor), InputStyle, 0, 0, 1);

			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);
			AddButton(
				ScreenWidth - (150 * ScaleFactor) - (ButtonSize),
				-1,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = false;

			AddNavigationButtons(
				true,
				false, true, false);

			// An input and a photo display share the preview rectangle, with the input added
			// first.
			Screens.AddScreen(
				StringTable.Get(-2080724644),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName, 4, 60, true, true, true);
			Screens.AddInput(
				ElementKind.PreviewInput,
				PreviewLeft,
				PreviewTop,
				PreviewWidth,
				PreviewHeight, InputStyle, 0, 0, 1);
			element = Screens.AddMediaView(
				ElementKind.PhotoDisplay,
				PreviewLeft,
				PreviewTop,
				PreviewWidth,
				PreviewHeight, "", FrameStyle);
			element.SetDisplayMode(1);

			TextSize = MeasureLabel(108, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				108,
				false,
				string.Empty,
				TextLeft,
				TitleTop,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);
			AddButton(
				ScreenWidth - (150 * ScaleFactor) - (ButtonSize),
				-1,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = false;

			AddNavigationButtons(
				true, false, true, false);

			// Another photo display screen, with caption 151 and the same Redo, Keep and OK
			// buttons.
			Screens.AddScreen(
				StringTable.Get(-2080724658),
				ItemKind.Normal,
				Alignment.Stretch,
				BackgroundName, 0, 60, true, true, true);
			element = Screens.AddMediaView(
				ElementKind.PhotoDisplay,
				PreviewLeft,
				PreviewTop,
				PreviewWidth,
				PreviewHeight, "", FrameStyle);
			element.SetDisplayMode(1);

			TextSize = MeasureLabel(151, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				151,
				false,
				string.Empty,
				TextLeft,
				TitleTop,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.Redo, 71, ElementKind.None, ElementKind.Text);

			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Keep, 72, ElementKind.None, ElementKind.Text);
			AddButton(
				ScreenWidth - (150 * ScaleFactor) - (ButtonSize),
				-1,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = false;

			AddNavigationButtons(
				true, false, true, false);

			// Confirmation: caption 91 at title size one third down, text 96 two of its own lines
			// lower, and No and Yes buttons.
			Screens.AddScreen(
				StringTable.Get(-2080724585),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName, 4, 60, true, true, true);

			TextSize = MeasureLabel(91, false, ActionCode.Nothing, TitleFontSize, false);
			Screens.AddText(
				ElementKind.Caption,
				91,
				false,
				string.Empty,
				CenteredTextLeft,
				ScreenHeight / 3,
				TextSize.Width,
				TextSize.Height, TitleFontSize, 4, false, ActionCode.Nothing);
			TextSize = MeasureLabel(96, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.ConfirmText,
				96,
				false,
				string.Empty,
				CenteredTextLeft,
				ScreenHeight / 3 + (TextSize.Height * 2f),
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-2,
				ActionCode.No, 67, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-1,
				ActionCode.Yes, 68, ElementKind.None, ElementKind.Text);

			AddNavigationButtons(
				true,
				false,
				true,
				false);

			// Timed message screens follow, each ended by CommitScreen rather than navigation
			// buttons. The 300x300 icon is centred horizontally with its box 50 above the vertical
			// middle: ScreenHeight 1080 and ScaleFactor 1 give y 340, and the caption starts at
			// 690.
			Screens.AddScreen(
				StringTable.Get(-2080724885),
				ItemKind.Timed,
				Alignment.None,
				BackgroundName,
				0,
				0,
				true,
				true,
				true);

			Screens.AddPicture(
				ElementKind.Generic,
				IconFolder + StringTable.Get(-2080722582),
				(ScreenWidth - (300 * ScaleFactor)) / 2,
				(ScreenHeight - (400 * ScaleFactor)) / 2,
				(300 * ScaleFactor),
				(300 * ScaleFactor), false, 0);

			TextSize = MeasureLabel(84, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				84,
				false,
				string.Empty,
				CenteredTextLeft,
				(ScreenHeight / 2) + 150,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			Screens.CommitScreen();

			ProgressForm.ProgressValue = 90;
			// Label 85 fills the screen less 40*ScaleFactor on each side.
			Screens.AddScreen(
				StringTable.Get(-2080724906),
				ItemKind.Timed,
				Alignment.Center,
				BackgroundName,
				4,
				0,
				true,
				true,
				true);
			TextSize = MeasureLabel(85, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				85,
				false,
				string.Empty,
				(40 * ScaleFactor),
				(40 * ScaleFactor),
				ScreenWidth - (80 * ScaleFactor),
				ScreenHeight - (80 * ScaleFactor), 0, 4, false, ActionCode.Nothing);
			Screens.CommitScreen();

			Screens.AddScreen(
				StringTable.Get(-2080724926),
				ItemKind.Timed,
				Alignment.None,
				BackgroundName,
				0,
				0,
				true,
				true,
				true);

			TextSize = MeasureLabel(137, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				137,
				false,
				string.Empty,
				CenteredTextLeft,
				ScreenHeight / 2,
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			Screens.CommitScreen();

			Screens.AddScreen(
				StringTable.Get(-2080724866),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName,
				60,
				0,
				true,
				true,
				true);
			// This text's height and y come from TextSize as it was measured for label 137 on the
			// screen before.
			Screens.AddText(
				ElementKind.Text,
				120,
				false,
				string.Empty,
				(100 * ScaleFactor),
				ScreenHeight / 3 + (TextSize.Height * 2f),
				ScreenWidth - (200 * ScaleFactor),
				TextSize.Height, 0, 4, false, ActionCode.Nothing);

			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-2,
				ActionCode.Yes, 68, ElementKind.None, ElementKind.Text);

			AddButton(
				HalfWidth - (250 * ScaleFactor),
				-1,
				ActionCode.No, 67, ElementKind.None, ElementKind.Text);
			// SetAutoReturn is called on this Yes/No screen before it is committed.
			Screens.SetAutoReturn();
			Screens.CommitScreen();

			Screens.AddScreen(
				StringTable.Get(-2080724490),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName,
				60,
				0,
				true,
				true,
				true);
			// The sharing screens put a photo in the left half and a button column starting at
			// HalfWidth; HalfWidth 960 and PreviewWidth 800 centre the photo at x 80.
			element = Screens.AddMediaView(
				ElementKind.PhotoDisplay,
				((HalfWidth - PreviewWidth) / 2),
				((ScreenHeight - PreviewHeight) / 2),
				PreviewWidth,
				PreviewHeight, "", FrameStyle);
			element.SetDisplayMode(1);
			// The first button's y centres a column of three: ScreenHeight 1080, ButtonSize 150
			// and ButtonSpacing 30 give 270. Each later y is LayoutY as it stands after the
			// previous AddButton call, plus one button and one spacing.
			AddButton(
				HalfWidth,
				(ScreenHeight - ((ButtonSize + ButtonSpacing) * 3d)) / 2,
				ActionCode.Mail, 121, ElementKind.None, ElementKind.Text);

			AddButton(
				-1,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.Facebook, 122, ElementKind.None, ElementKind.Text);

			AddButton(
				-1,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.OK, 74, ElementKind.None, ElementKind.Text);

			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;
			AddNavigationButtons(true, false, true, false);

			Screens.AddScreen(
				StringTable.Get(-2080724502),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName,
				60,
				0,
				true,
				true,
				true);
			// Picture 12 takes the preview width in the left half and the top half of the screen
			// less 20*ScaleFactor.
			element = Screens.AddPicture(
				ElementKind.Generic,
				string.Empty,
				(HalfWidth - PreviewWidth) / 2,
				(20 * ScaleFactor),
				PreviewWidth,
				HalfHeight - (20 * ScaleFactor), false, 12);
			// Ten tilted thumbnails in two rows of five near the bottom, x stepping
			// 50*ScaleFactor. After the fifth (k 4), x returns to the start and y moves down a
			// third of PhotoHeight. Each angle is random from -20 to 19.
			double thumbX = 50 * ScaleFactor;
			double thumbY = ScreenHeight - (PhotoHeight / 3 * 2) - (40 * ScaleFactor);
			for (int k = 0; k < 10; k++) {
				element = Screens.AddPicture(
					ElementKind.Generic,
					string.Empty,
					thumbX,
					thumbY,
					PhotoWidth / 3,
					PhotoHeight / 3, false, 2 + k);
				element.SetRotation(ri.Next(-20, 20));
				if (k == 4) {
					thumbX = 50 * ScaleFactor;
					thumbY += PhotoHeight / 3;
				} else {
					thumbX += 50 * ScaleFactor;
				}
			}
			ProgressForm.ProgressValue = 95;
			// Four buttons here, so the column starts at (ScreenHeight minus four steps) / 2: 1080
			// with 180 per step gives 180.
			AddButton(
				HalfWidth,
				(ScreenHeight - ((ButtonSize + ButtonSpacing) * 4d)) / 2,
				ActionCode.Print, 73, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.Mail, 121, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.Facebook, 122, ElementKind.None, ElementKind.Text);
			AddButton(
				HalfWidth,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.OK, 74, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;
			AddNavigationButtons(true, false, true, false);

			Screens.AddScreen(
				StringTable.Get(-2080724514),
				ItemKind.Normal,
				Alignment.Center,
				BackgroundName,
				60,
				0,
				true,
				true,
				true);
			// InfoText fills the left half less 50*ScaleFactor margins.
			Screens.AddText(
				ElementKind.Notes,
				-1,
				false,
				InfoText,
				(50 * ScaleFactor),
				(50 * ScaleFactor),
				(HalfWidth - (100 * ScaleFactor)),
				(ScreenHeight - (100 * ScaleFactor)),
				0, 0, false, ActionCode.Nothing);

			AddButton(
				HalfWidth,
				(ScreenHeight - ((ButtonSize + ButtonSpacing) * 3d)) / 2,
				ActionCode.Mail, 121, ElementKind.None, ElementKind.Text);

			AddButton(
				HalfWidth,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.Facebook, 122, ElementKind.None, ElementKind.Text);

			AddButton(
				HalfWidth,
				LayoutY + ButtonSize + ButtonSpacing,
				ActionCode.OK, 74, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;
			AddNavigationButtons(true, false, true, false);

			Screens.AddScreen(
				StringTable.Get(-2080724556),
				ItemKind.Interactive,
				Alignment.Center,
				BackgroundName,
				300,
				0,
				true,
				true,
				true);
			// The e-mail screen: label 142 four lines down with its input one line below, the
			// label 800*ScaleFactor wide and the input 600*ScaleFactor.
			TextSize = MeasureLabel(142, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.EmailLabel,
				142,
				false,
				string.Empty,
				HalfWidth - (300 * ScaleFactor),
				(30 * ScaleFactor) + (TextSize.Height * 4f),
				(800 * ScaleFactor),
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.AddInput(
				ElementKind.EmailInput,
				HalfWidth - (300 * ScaleFactor),
				(30 * ScaleFactor) + (TextSize.Height * 5f),
				(600 * ScaleFactor),
				TextSize.Height, InputStyle, 0, 0, 1);
			AddButton(
				HalfWidth + (170 * ScaleFactor),
				-2,
				ActionCode.OK, 66, ElementKind.None, ElementKind.Text);
			Screens.Current.RequiresInput = true;
			Screens.Current.AutoAdvance = true;
			AddNavigationButtons(true, true, false, true);

			// Two more timed icon screens use the same icon box as above, with captions starting
			// 150*ScaleFactor below the middle.
			Screens.AddScreen(
				StringTable.Get(-2080724568),
				ItemKind.Timed,
				Alignment.Center,
				BackgroundName,
				4,
				0,
				true,
				true,
				true);
			Screens.AddPicture(
				ElementKind.Generic,
				IconFolder + StringTable.Get(-2080722599),
				(ScreenWidth - (300 * ScaleFactor)) / 2,
				(ScreenHeight - (400 * ScaleFactor)) / 2,
				(300 * ScaleFactor),
				(300 * ScaleFactor), false, 0);
			TextSize = MeasureLabel(152, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				152,
				false,
				string.Empty,
				(40 * ScaleFactor),
				(ScreenHeight / 2) + (150 * ScaleFactor),
				(ScreenWidth - (80 * ScaleFactor)),
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			Screens.CommitScreen();
			Screens.AddScreen(
				StringTable.Get(-2080724703),
				ItemKind.Timed,
				Alignment.Center,
				BackgroundName,
				4,
				0,
				true,
				true,
				true);
			Screens.AddPicture(
				ElementKind.Generic,
				IconFolder + StringTable.Get(-2080722612),
				(ScreenWidth - (300 * ScaleFactor)) / 2,
				(ScreenHeight - (400 * ScaleFactor)) / 2,
				(300 * ScaleFactor),
				(300 * ScaleFactor), false, 0);

			TextSize = MeasureLabel(78, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				78,
				false,
				string.Empty,
				TextLeft,
				(ScreenHeight / 2) + (150 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 4, false, ActionCode.Nothing);
			Screens.CommitScreen();

			ProgressForm.ProgressValue = 98;
			// The final screen is flagged, given a white background and zero border, and
			// refreshed, all before BuildCustomScreens adds its screens.
			Screens.AddScreen(
				StringTable.Get(-2080724720),
				ItemKind.Timed,
				Alignment.None,
				BackgroundName,
				0,
				0,
				true,
				true,
				true);
			Screens.Current.IsFinalScreen = true;
			Screens.Current.SetBackgroundColor(Colors.White);
			Screens.Current.SetBorderWidth(0);
			Screens.Current.SetBackgroundColor(Colors.White);
			Screens.Current.Refresh();
			BuildCustomScreens();
			// One picture per photo where the layout dialog draws it on this page, for the layout the
			// settings hold (the preset on the wizard's build), as its OK puts them (EditLayoutTemplate).
			Screens.AddLayoutSlots(new LayoutDialog(ScreenWidth, ScreenHeight));

			// PortraitPreview is still set at this point, so the layout dialog above gets the
			// 1080x1920 size. On a reload with a start screen named, GoToScreen runs once every
			// screen up to the custom ones exists, before the extra and message screens are added.
			if (reloading && StartScreenName != string.Empty) {
				GoToScreen(StartScreenName, 1, true);
			}

			Screens.CommitScreen();
			BuildExtraScreens();
			// The message screens use MessageBackground; the error text is measured at its natural
			// size and placed 50*ScaleFactor from the corner.
			Screens.AddScreen(
				StringTable.Get(-2080724943),
				ItemKind.Timed,
				Alignment.Center,
				BackgroundName,
				60,
				0,
				true,
				true,
				true);
			Screens.SetBackground(
				MessageBackground,
				false);
			TextSize = MeasureText(ErrorText, 0, false);
			Screens.AddText(
				ElementKind.Generic,
				-1,
				false,
				ErrorText,
				(50 * ScaleFactor),
				(50 * ScaleFactor),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.CommitScreen();

			Screens.AddScreen(
				StringTable.Get(-2080724929),
				ItemKind.Timed,
				Alignment.None,
				BackgroundName,
				0,
				0,
				true,
				true,
				true);
			Screens.SetBackground(
				MessageBackground,
				false);
			// Warning screens: an 80x80 icon at 50,50 and a caption 140 from the left, vertically
			// centred on the icon; a label height of 40 and ScaleFactor 1 give y 70.
			Screens.AddPicture(
				ElementKind.Generic,
				WarningIcon,
				(50 * ScaleFactor),
				(50 * ScaleFactor),
				(80 * ScaleFactor),
				(80 * ScaleFactor), false, 0);
			TextSize = MeasureLabel(119, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				119,
				false,
				string.Empty,
				(140 * ScaleFactor),
				(50 * ScaleFactor) + ((80 * ScaleFactor - TextSize.Height) / 2f),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.CommitScreen();

			Screens.AddScreen(
				StringTable.Get(-2080724969),
				ItemKind.Timed,
				Alignment.None,
				BackgroundName,
				0,
				0,
				true,
				true,
				true);
			Screens.SetBackground(
				MessageBackground,
				false);
			Screens.AddPicture(
				ElementKind.Generic,
				WarningIcon,
				(50 * ScaleFactor),
				(50 * ScaleFactor),
				(80 * ScaleFactor),
				(80 * ScaleFactor), false, 0);
			TextSize = MeasureLabel(163, false, ActionCode.Nothing, 0, false);
			Screens.AddText(
				ElementKind.Caption,
				163,
				false,
				string.Empty,
				(140 * ScaleFactor),
				(50 * ScaleFactor) + ((80 * ScaleFactor - TextSize.Height) / 2f),
				TextSize.Width,
				TextSize.Height, 0, 3, false, ActionCode.Nothing);
			Screens.CommitScreen();

			// Links are validated, sounds loaded and the screen list refreshed only once every
			// screen exists.
			ValidateLinks();
			LoadSounds();
			RefreshScreenList();
			ProgressForm.ProgressValue = 100;

			IsBuilding = false;
			SuppressRefresh = false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			// This restore runs before SaveSettings, so the saved settings hold the real size,
			// not the 1080x1920 preview size.
			if (PortraitPreview) {
				// Clearing the flag makes the next build use the restored real size.
				PortraitPreview = false;
				ScreenWidth = SavedScreenWidth;
				ScreenHeight = SavedScreenHeight;
				StretchDisplay = savedStretchDisplay;
				MirrorDisplay = savedMirrorDisplay;
			}

			SaveSettings();
		}

		/// <summary>
		/// The terms text: the custom terms file's when that file is there, else DefaultTermsFile's;
		/// empty with neither.
		/// </summary>
		public static string ReadTermsText() {
			// File.Exists returns false for a missing file and for a null or empty path, so the
			// default file is tried then; if that is absent too, the text is empty.
			string path = File.Exists(CustomTermsFile) ? CustomTermsFile : DefaultTermsFile;
			return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
		}
}
