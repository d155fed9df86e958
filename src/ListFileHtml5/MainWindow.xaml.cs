/*
 * Window for drag-and-drop use: it shows the saved settings, lets the user edit the file pattern
 * and the drive-name option, and builds one listing per dropped folder before shutting down.
 * Controls and FileList share data through Properties.Settings. Edits are saved there first, and
 * FileList is then filled from those settings.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ListFileHtml5 {
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window {

		// 初期化
		public MainWindow() {
			InitializeComponent();
			checkBox.IsChecked = Properties.Settings.Default.DriveNameDisable;
			textBox.Text = Properties.Settings.Default.FilePattern;
		}

		#region ドラッグ＆ドロップのイベント
		// ファイル・フォルダドラッグ時
		private void Window_DragEnter(object sender, DragEventArgs e) {
			// Copy is offered only when every dragged item is an existing folder. A single file
			// leaves Effects unchanged.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// ドラッグされたファイルを判定
				foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop)) {
					// フォルダでなければ禁止する
					if (!Directory.Exists(path)) {
						return;
					}
				}
				e.Effects = DragDropEffects.Copy;
			}
		}

		// ファイル・フォルダドロップ時
		private void Window_Drop(object sender, DragEventArgs e) {
			// FilePatternが、空欄の場合無効
			if (textBox.Text == "") { return; }

			// FilePatternが、指定値と異なる場合更新
			if (textBox.Text != Properties.Settings.Default.FilePattern) {
				// The pattern is saved first because FileList below reads it from the settings,
				// not from the text box.
				UpdateFilePattern();
			}

			// ファイル一覧作成処理
			FileList fileList = new FileList();

			fileList.DriveNameDisable = Properties.Settings.Default.DriveNameDisable;
			fileList.FilePattern = Properties.Settings.Default.FilePattern;
			fileList.FileMakeIconExe = Properties.Settings.Default.IconMaker;

			// ファイル作成
			string[] folders = e.Data.GetData(DataFormats.FileDrop) as string[];
			if (folders == null) { return; }
			int no = 1;
			// Numbers start at 1 for each drop and stop after 9999, which keeps the file names at
			// four digits.
			foreach (string folder in folders) {
				fileList.SaveFileList(folder, no++);
				if (no > 9999) { break; }
			}

			// 終了する場合
			App.Current.Shutdown();
		}
		#endregion

		#region checkBoxのイベント処理
		private void checkBox_Checked(object sender, RoutedEventArgs e) {
			// The change is saved at once, so it also applies to later command-line runs.
			if (Properties.Settings.Default.DriveNameDisable == false) {
				Properties.Settings.Default.DriveNameDisable = true;
				Properties.Settings.Default.Save();
			}
		}

		private void checkBox_Unchecked(object sender, RoutedEventArgs e) {
			if (Properties.Settings.Default.DriveNameDisable == true) {
				Properties.Settings.Default.DriveNameDisable = false;
				Properties.Settings.Default.Save();
			}
		}
		#endregion

		#region 終了処理
		private void Window_Closed(object sender, EventArgs e) {
			// FilePatternが、空欄の場合は無視
			// FilePatternが、指定値と異なる場合更新
			if (textBox.Text != "" && textBox.Text != Properties.Settings.Default.FilePattern) {
				UpdateFilePattern();
			}
		}
		#endregion
		#region 補助メソッド
		// FilePattern更新
		private void UpdateFilePattern() {
			Properties.Settings.Default.FilePattern = textBox.Text;
			Properties.Settings.Default.Save();
		}
		#endregion
	}
}
