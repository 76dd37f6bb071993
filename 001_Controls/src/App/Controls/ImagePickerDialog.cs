/*
 * A modal WPF window that shows the image files of one folder as a grid of thumbnail slots and
 * lets the user check one or more of them. The caller reads SelectedFiles and IsConfirmed
 * afterwards. The constructor builds a fixed set of pageSize slots once and fills the folder tree.
 * LoadFiles then rebuilds FilePaths and ItemChecked, two parallel lists indexed by absolute item.
 * A 1 ms DispatcherTimer fills one slot per tick, and a slot shows the item at its own index plus
 * PageScrollBar.Value. The constructor ends in ShowDialog, so it returns only after the window has
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace App.Controls
{
	public sealed partial class ImagePickerDialog : Window
	{
		/// <summary>
		/// Set true by OK or Browse, and left or reset false on Cancel or a failed media check in
		/// OkButton_Click.
		/// </summary>
		public bool IsConfirmed;

		/// <summary>
		/// When true, Window_Closing calls AppConfig.ShowSetupIfNeeded(false).
		/// </summary>
		public bool ReleaseOnClose = true;

		/// <summary>
		/// Filled only when the dialog ends through OK (checked items in FilePaths order) or Browse
		/// (the picked files).
		/// </summary>
		public List<string> SelectedFiles = new List<string>();

		private string thumbnailSuffix = StringTable.Get(-2080719884);

		private string tempThumbnailPath;

		public string StartFolder;

		private int thumbWidth = 120;

		private int thumbHeight = 80;

		public int ItemCount;

		public string currentFolder;

		private int pageSize;

		public List<string> FolderPaths = new List<string>();

		public List<string> FilePaths = new List<string>();

		/// <summary>
		/// Parallel to FilePaths: ItemChecked[i] holds the check state of FilePaths[i] across all
		/// pages, so checks survive scrolling while the slots are reused.
		/// </summary>
		public List<bool> ItemChecked = new List<bool>();

		public List<Label> ItemLabels = new List<Label>();

		/// <summary>
		/// These per-slot lists have pageSize entries, indexed by position on the page, not by
		/// item. MediaBadges and MediaTextBlocks stay empty unless showMediaInfo is set.
		/// </summary>
		public List<ImageSlot> ThumbnailImages = new List<ImageSlot>();

		public List<ImagePreview> MediaBadges = new List<ImagePreview>();

		public List<TextBlock> MediaTextBlocks = new List<TextBlock>();

		public List<Rectangle> SelectionBorders = new List<Rectangle>();

		private DispatcherTimer loadTimer = new DispatcherTimer();

		/// <summary>
		/// Next slot for LoadTimer_Tick to fill; StartLoading resets it to 0.
		/// </summary>
		private int loadIndex;

		private bool singleSelection;

		private bool useLargeThumbnails;

		private double gridWidth;

		private double gridLeft;

		/// <summary>
		/// Running counter across the whole recursion in FillFolderList, stored in each
		/// ListBoxItem's Tag as its index into FolderPaths.
		/// </summary>
		private int folderIndex;

		private int columns;

		private bool generateThumbnails;

		private bool showMediaBadges;

		/// <summary>
		/// 0 lists image files. 1 and 2 list files matching another pattern, read each one and
		/// filter it by the checkboxes.
		/// </summary>
		private int fileFilterMode;

		public ImagePickerDialog(string startFolder, bool largeThumbnails, string selectedFolder, bool singleSelect, bool createThumbnails, bool showMediaInfo = false, bool showCancel = true, bool hideBrowse = false, bool hideFolders = false, bool showHome = false, bool releaseOnClose = true, bool reservedFlag = false, int filterMode = 0)
		{
			InitializeComponent();
			LocalizationHelper.TranslateVisualTree(GridCanvas);
			ReleaseOnClose = releaseOnClose;
			thumbnailSuffix = StringTable.Get(-2080719884);
			VisibilityHelper.Disable(OkButton);
			generateThumbnails = createThumbnails;
			showMediaBadges = showMediaInfo;
			if (!showHome)
			{
				VisibilityHelper.Hide(HomeButton);
			}
			useLargeThumbnails = largeThumbnails;
			// The large layout is 3×3 slots of 160×135. The small layout is 5×5 slots of the
			// default 120×80. Any filterMode above 0 overrides both with 2×2 slots of 320×200.
			if (largeThumbnails)
			{
				gridWidth = 800.0;
				gridLeft = 170.0;
				thumbWidth = 160;
				thumbHeight = 135;
				columns = 3;
				pageSize = 9;
			}
			else
			{
				gridWidth = 800.0;
				gridLeft = 10.0;
				columns = 5;
				pageSize = 25;
			}
			if (filterMode > 0)
			{
				thumbWidth = 320;
				thumbHeight = 200;
				columns = 2;
				pageSize = 4;
				fileFilterMode = filterMode;
			}
			else if (showMediaInfo)
			{
				VisibilityHelper.Hide(BrowseButton);
			}
			if (hideBrowse)
			{
				VisibilityHelper.Hide(BrowseButton);
			}
			if (hideFolders)
			{
				VisibilityHelper.Hide(FolderLabel);
				VisibilityHelper.Hide(FolderList);
			}
			SelectedFiles.Clear();
			singleSelection = singleSelect;
			tempThumbnailPath = AppConfig.NewTempPath();
			StartFolder = startFolder;
			currentFolder = selectedFolder.ToLower();
			GridCanvas.Width = gridWidth;
			GridCanvas.Height = 600.0;
			base.Left = (AppConfig.ScreenWidth - gridWidth) / 2.0;
			base.Top = (AppConfig.ScreenHeight - 700.0) / 2.0;
			// Must run before the loop below that searches FolderPaths for selectedFolder, since
			// it is what fills FolderPaths.
			FillFolderList(startFolder, 0);
			for (int i = 0; i < pageSize; i++)
			{
				Rectangle rectangle = new Rectangle();
				rectangle.Stroke = Brushes.Red;
				rectangle.StrokeThickness = 0.0;
				rectangle.Fill = new SolidColorBrush(Color.FromRgb(26, 26, 26));
				GridCanvas.Children.Add(rectangle);
				rectangle.Tag = i;
				rectangle.MouseDown += Item_MouseDown;
				SelectionBorders.Add(rectangle);
				ImageSlot imageSlot = new ImageSlot();
				imageSlot.IsHitTestVisible = false;
				imageSlot.SetStretch(Stretch.Uniform);
				GridCanvas.Children.Add(imageSlot);
				ThumbnailImages.Add(imageSlot);
				// Slot i sits at column i % columns and row i / columns, with a 5 px gap. For
				// example, slot 7 in the small layout is column 2, row 1, giving left 10+2·125=260
				// and top 20+1·85=105.
				DrawingHelpers.SetPositionAndSize(imageSlot, gridLeft + (double)(i % columns * (thumbWidth + 5)), 20 + i / columns * (thumbHeight + 5), thumbWidth, thumbHeight);
				// The border rectangle extends 3 px past the slot on every side. It is the only
				// hit-testable element of a slot, and its Tag carries the slot index that
				// Item_MouseDown reads.
				DrawingHelpers.SetPositionAndSize(rectangle, Canvas.GetLeft(imageSlot) - 3.0, Canvas.GetTop(imageSlot) - 3.0, imageSlot.Width + 6.0, imageSlot.Height + 6.0);
				if (showMediaInfo)
				{
					ImagePreview preview = new ImagePreview();
					preview.Tag = i;
					preview.IsHitTestVisible = false;
					GridCanvas.Children.Add(preview);
					MediaBadges.Add(preview);
					// The badge is a square with side thumbWidth/3, placed in the slot's
					// bottom-left corner with a 5 px inset.
					preview.SetBounds(gridLeft + (double)(i % columns * (thumbWidth + 5)) + 5.0, 20 + i / columns * (thumbHeight + 5) + thumbHeight - thumbWidth / 3 - 5, thumbWidth / 3, thumbWidth / 3, 1.0, 0.0);
					TextBlock textBlock = new TextBlock();
					textBlock.Text = LocalizationHelper.GetString(1008);
					textBlock.FontFamily = new FontFamily(AppConfig.bkd);
					textBlock.FontSize = 28.0;
					textBlock.FontWeight = FontWeights.Bold;
					textBlock.IsHitTestVisible = false;
					GridCanvas.Children.Add(textBlock);
					MediaTextBlocks.Add(textBlock);
					DrawingHelpers.SetPositionAndSize(textBlock, gridLeft + (double)(i % columns * (thumbWidth + 5)), 20 + i / columns * (thumbHeight + 5), thumbWidth, thumbHeight);
				}
			}
			PageScrollBar.Minimum = 0.0;
			PageScrollBar.Maximum = 100.0;
			// A page click moves by one full page and an arrow click by one row.
			PageScrollBar.LargeChange = pageSize;
			PageScrollBar.SmallChange = columns;
			PageScrollBar.Orientation = Orientation.Vertical;
			PageScrollBar.ValueChanged += PageScrollBar_ValueChanged;
			loadTimer.Tick += LoadTimer_Tick;
			// Filling one slot per tick spreads thumbnail loading across many dispatcher turns
			// instead of blocking while a whole page loads.
			loadTimer.Interval = TimeSpan.FromMilliseconds(1.0);
			for (int j = 0; j < FolderPaths.Count; j++)
			{
				if (selectedFolder == FolderPaths[j])
				{
					FolderList.SelectedIndex = j;
					break;
				}
			}
			LoadFiles();
			// In the small layout the folder list is filled but hidden.
			if (!largeThumbnails)
			{
				VisibilityHelper.Hide(FolderList);
			}
			VisibilityHelper.SetVisible(CancelButton, showCancel);
			// Blocks until the window closes, so the results are ready when the constructor
			// returns.
			ShowDialog();
		}

		/// <summary>
		/// Touches only the borders and leaves ItemChecked unchanged.
		/// </summary>
		private void ClearHighlights()
		{
			for (int i = 0; i < pageSize; i++)
			{
				SelectionBorders[i].StrokeThickness = 0.0;
			}
		}

		/// <summary>
		/// Unchecks every item but keeps the list length. ResetSelection empties the list instead,
		/// before LoadFiles refills it.
		/// </summary>
		private void ClearSelection()
		{
			ClearHighlights();
			for (int i = 0; i < ItemChecked.Count; i++)
			{
				ItemChecked[i] = false;
			}
			VisibilityHelper.Disable(OkButton);
		}

		private void ResetSelection()
		{
			ItemChecked.Clear();
			ClearHighlights();
			VisibilityHelper.Disable(OkButton);
		}

		private void UpdateOkButton()
		{
			for (int i = 0; i < ItemChecked.Count; i++)
			{
				if (ItemChecked[i])
				{
					VisibilityHelper.Enable(OkButton);
					return;
				}
			}
			VisibilityHelper.Disable(OkButton);
		}

		private void Item_MouseDown(object sender, RoutedEventArgs e)
		{
			// Maps slot to item. For example, slot 3 with the scroll value at 25 is item 28.
			// Clicks on empty slots past the last item are ignored.
			int indexEntry = Convert.ToInt32((e.Source as Rectangle).Tag);
			int itemIndex = indexEntry + (int)PageScrollBar.Value;
			if (itemIndex >= ItemChecked.Count)
			{
				return;
			}
			// With single selection, clicking an unchecked item first clears every other check.
			// Clicking the checked item only toggles it off.
			if (singleSelection && !ItemChecked[itemIndex])
			{
				ClearSelection();
			}
			ItemChecked[itemIndex] = !ItemChecked[itemIndex];
			if (ItemChecked[itemIndex])
			{
				SelectionBorders[indexEntry].StrokeThickness = 2.0;
			}
			else
			{
				SelectionBorders[indexEntry].StrokeThickness = 0.0;
			}
			UpdateOkButton();
			e.Handled = true;
		}

		private void PageScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Borders are restored per slot from ItemChecked as the timer refills the page.
			ClearHighlights();
			StartLoading();
		}

		private void LoadFiles()
		{
			// Drops all previous results, checks and thumbnails before listing the folder again.
			SelectedFiles.Clear();
			FilePaths.Clear();
			ResetSelection();
			ClearThumbnails();
			string[] filtered = new string[0];
			VisibilityHelper.Hide(MediaFilterCheckBox);
			string[] files;
			if (fileFilterMode == 0)
			{
				VisibilityHelper.Hide(AspectFilterCheckBox);
				VisibilityHelper.Hide(MediaFilterCheckBox);
				if (!System.IO.Directory.Exists(currentFolder))
				{
					currentFolder = StartFolder;
				}
				files = AppConfig.GetFiles(currentFolder, AppConfig.ImageFilePattern, System.IO.SearchOption.TopDirectoryOnly, 0);
			}
			else
			{
				double targetRatio;
				if (fileFilterMode == 1)
				{
					targetRatio = AppConfig.avy.PageProcessor.Width / AppConfig.avy.PageProcessor.Height;
					AspectFilterCheckBox.Content = LocalizationHelper.GetString(1006);
					VisibilityHelper.Hide(AspectFilterCheckBox);
					AspectFilterCheckBox.IsChecked = false;
				}
				else
				{
					targetRatio = AppConfig.avy.PageProcessor.Width / AppConfig.avy.PageProcessor.Height;
					VisibilityHelper.Show(AspectFilterCheckBox);
					AspectFilterCheckBox.Content = LocalizationHelper.GetString(1007);
				}
				if (!System.IO.Directory.Exists(currentFolder))
				{
					currentFolder = StartFolder;
				}
				files = AppConfig.GetFiles(currentFolder, StringTable.Get(-2080719873), System.IO.SearchOption.TopDirectoryOnly, 0);
				for (int i = 0; i < files.Length; i++)
				{
					bool include = false;
					// Fields 0 and 1 of the parsed file are divided to give an aspect ratio, and
					// field 2 is compared with AppConfig.PhotoCount.
					string[] info = AppConfig.fxp(System.IO.File.ReadAllText(files[i]));
					if (fileFilterMode == 1)
					{
						include = true;
						if (MediaFilterCheckBox.IsChecked.Value)
						{
							include = (Convert.ToInt32(info[2]) == AppConfig.PhotoCount);
						}
						if (include && AspectFilterCheckBox.IsChecked.Value)
						{
							double ratio = AppConfig.ParseDouble(info[0]) / AppConfig.ParseDouble(info[1]);
							// Mode 1 accepts either orientation. For example, with a target of
							// 1.5, a file ratio of 0.66 passes because 1/0.66≈1.515.
							include = (Math.Abs(ratio - targetRatio) < 0.2 || Math.Abs(1.0 / ratio - targetRatio) < 0.2);
						}
					}
					else
					{
						include = true;
						if (AspectFilterCheckBox.IsChecked.Value)
						{
							double ratio = AppConfig.ParseDouble(info[0]) / AppConfig.ParseDouble(info[1]);
							// Mode 2 accepts only the same orientation, within 0.2 of the target
							// ratio.
							include = (Math.Abs(ratio - targetRatio) < 0.2);
						}
					}
					if (include)
					{
						Array.Resize(ref filtered, filtered.Length + 1);
						// The listed path keeps all but its last four characters and gains a fixed
						// suffix; that derived path is what gets shown and returned.
						filtered[filtered.Length - 1] = AppConfig.Left(files[i], files[i].Length - 4) + StringTable.Get(-2080725328);
					}
				}
				files = filtered;
			}
			string[] fileList = files;
			foreach (string item in fileList)
			{
				FilePaths.Add(item);
				ItemChecked.Add(item: false);
			}
			if (FilePaths.Count > pageSize)
			{
				VisibilityHelper.Show(PageScrollBar);
				// The maximum is rounded down to a multiple of pageSize. For example, 30 files
				// with pageSize 25 give a maximum of 25, so the last page starts at item 25; 60
				// files give 50.
				PageScrollBar.Maximum = FilePaths.Count / pageSize * pageSize;
			}
			else
			{
				VisibilityHelper.Hide(PageScrollBar);
			}
			// Resetting the value raises ValueChanged, which already calls StartLoading. Returning
			// here avoids starting the load twice.
			if (PageScrollBar.Value > 0.0)
			{
				PageScrollBar.Value = 0.0;
				return;
			}
			StartLoading();
		}

		private void ShowItem(ImageSlot slot, ImagePreview badge, TextBlock textBlock, string path)
		{
			// Lowercased, so the thumbnail file name and the '#'-separated parts read below are
			// lowercase.
			path = path.ToLower();
			new System.IO.FileInfo(path);
			string thumbnailFile = path + thumbnailSuffix;
			slot.Reset();
			// Animated GIFs are always shown from the source file and are never resized.
			if (ImageFileCheck.IsAnimatedGif(path))
			{
				slot.ShowFile(path);
			}
			else if (generateThumbnails)
			{
				// The thumbnail is cached beside the source as path plus the suffix. It is created
				// once, by resizing into a temp file and moving that into place, and later loads
				// reuse it.
				if (!System.IO.File.Exists(thumbnailFile))
				{
					string extension = System.IO.Path.GetExtension(path);
					AppConfig.ResizeImage(path, tempThumbnailPath + extension, thumbWidth, thumbHeight, null, true);
					System.IO.File.Move(tempThumbnailPath + extension, thumbnailFile);
				}
				slot.ShowFile(thumbnailFile);
			}
			else
			{
				slot.ShowFile(path);
			}
			if (showMediaBadges)
			{
				// Badge data is carried in the file name: more than four '#' parts are required.
				// Part 1 is a color string for the text, part 2 is passed to FindMatchingFile for
				// the badge image, and part 3 is the overlay.
				string[] parts = path.Split('#');
				if (parts.Count() > 4)
				{
					badge.ImagePath = AppConfig.FindMatchingFile(parts[2]);
					badge.SetAction(ActionCode.Video);
					badge.SetOverlay(parts[3]);
					textBlock.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(parts[1]);
					VisibilityHelper.Show(badge);
					VisibilityHelper.Show(textBlock);
				}
				else
				{
					VisibilityHelper.Hide(badge);
					VisibilityHelper.Hide(textBlock);
				}
			}
		}

		private void LoadTimer_Tick(object sender, EventArgs e)
		{
			// Stops once every slot on the page has been filled.
			if (loadIndex == pageSize)
			{
				loadTimer.Stop();
				return;
			}
			int itemIndex = (int)PageScrollBar.Value + loadIndex;
			if (itemIndex < FilePaths.Count)
			{
				if (showMediaBadges)
				{
					ShowItem(ThumbnailImages[loadIndex], MediaBadges[loadIndex], MediaTextBlocks[loadIndex], FilePaths[itemIndex]);
				}
				else
				{
					ShowItem(ThumbnailImages[loadIndex], null, null, FilePaths[itemIndex]);
				}
				VisibilityHelper.Show(ThumbnailImages[loadIndex]);
				if (ItemChecked[itemIndex])
				{
					SelectionBorders[loadIndex].StrokeThickness = 2.0;
				}
				else
				{
					SelectionBorders[loadIndex].StrokeThickness = 0.0;
				}
				loadIndex++;
				return;
			}
			// Past the last item, so the remaining slots on this page are hidden, unhighlighted
			// and reset.
			loadTimer.Stop();
			for (int i = loadIndex; i < pageSize; i++)
			{
				VisibilityHelper.Hide(ThumbnailImages[i]);
				// The count checks matter because these lists are empty when media badges are off.
				if (MediaBadges.Count > 0)
				{
					VisibilityHelper.Hide(MediaBadges[i]);
				}
				if (MediaTextBlocks.Count > 0)
				{
					VisibilityHelper.Hide(MediaTextBlocks[i]);
				}
				SelectionBorders[i].StrokeThickness = 0.0;
				ThumbnailImages[i].Reset();
			}
		}

		private void ClearThumbnails()
		{
			for (int i = 0; i < ThumbnailImages.Count; i++)
			{
				ThumbnailImages[i].Reset();
			}
			VisibilityHelper.Hide(PageScrollBar);
		}

		private void StartLoading()
		{
			loadIndex = 0;
			loadTimer.Start();
		}

		public void FillFolderList(string folder, int depth)
		{
			// Depth-first recursion puts each folder right after its parent, indented five spaces
			// per level. FolderPaths, the list items and folderIndex advance together, so each Tag
			// matches its path.
			string[] directories = System.IO.Directory.GetDirectories(folder, StringTable.Get(-2080723145));
			foreach (string path in directories)
			{
				FolderPaths.Add(path.ToLower());
				System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
				ListBoxItem listBoxItem = new ListBoxItem();
				listBoxItem.Content = string.Empty.PadLeft(depth * 5) + directoryInfo.Name;
				listBoxItem.Tag = folderIndex;
				listBoxItem.Padding = new Thickness(4.0, 0.0, 0.0, 0.0);
				listBoxItem.MinHeight = 24.0;
				listBoxItem.Height = 24.0;
				FolderList.Items.Add(listBoxItem);
				try
				{
					listBoxItem.IsSelected = string.Equals(path, currentFolder, StringComparison.OrdinalIgnoreCase);
				}
				catch
				{
				}
				folderIndex++;
				FillFolderList(path, depth + 1);
			}
		}

		private void FolderList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (FolderList.SelectedItem != null)
			{
				ListBoxItem obj = (ListBoxItem)FolderList.SelectedItem;
				currentFolder = FolderPaths[Convert.ToInt32(obj.Tag)];
				LoadFiles();
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			IsConfirmed = false;
			Close();
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			SelectedFiles.Clear();
			for (int i = 0; i < ItemChecked.Count; i++)
			{
				if (ItemChecked[i])
				{
					SelectedFiles.Add(FilePaths[i]);
					IsConfirmed = true;
				}
			}
			// In media mode the first selected file name must have at least five '#' parts.
			// Otherwise a message is shown and the dialog stays open.
			if (showMediaBadges)
			{
				string[] parts = SelectedFiles[0].Split('#');
				if (parts.Count() < 5)
				{
					MessageDialog.Show(LocalizationHelper.GetString(1009), false, false);
					IsConfirmed = false;
					return;
				}
			}
			Close();
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer is stopped and detached before the slots are reset and the list cleared,
			// so no later tick can index an emptied ThumbnailImages.
			Hide();
			loadTimer.Stop();
			loadTimer.Tick -= LoadTimer_Tick;
			ClearThumbnails();
			ThumbnailImages.Clear();
			if (ReleaseOnClose)
			{
				AppConfig.ShowSetupIfNeeded(false);
			}
		}

		private void HomeButton_Click(object sender, RoutedEventArgs e)
		{
			currentFolder = AppConfig.ContentFolder;
			LoadFiles();
		}

		private void FilterCheckBox_Click(object sender, RoutedEventArgs e)
		{
			LoadFiles();
		}

		private void BrowseButton_Click(object sender, RoutedEventArgs e)
		{
			// Browse skips the grid and returns the picked files directly, keeping only the first
			// one in single-selection mode. A null result leaves the dialog open.
			string[] files = AppConfig.PickFiles(ref AppConfig.bak, AppConfig.asy, !singleSelection);
			if (files != null)
			{
				if (singleSelection)
				{
					SelectedFiles.Add(files[0]);
				}
				else
				{
					for (int i = 0; i < files.Length; i++)
					{
						SelectedFiles.Add(files[i]);
					}
				}
				IsConfirmed = true;
				Close();
			}
		}
	}
}
