/*
 * Lists folders given on the command line: each argument goes to FileList with a running number
 * from 1, and then the process exits. With no arguments the handler returns without doing
 * anything.
 */
using System;
using System.Windows;

namespace ListFileHtml5 {
	/// <summary>
	/// App.xaml の相互作用ロジック
	/// </summary>
	public partial class App : Application {

		private void Application_Startup(object sender, StartupEventArgs e) {
			// 引数チェック
			if (e.Args.Length == 0) { return; }

			FileList fileList = new FileList();

			fileList.DriveNameDisable = ListFileHtml5.Properties.Settings.Default.DriveNameDisable;
			fileList.FilePattern = ListFileHtml5.Properties.Settings.Default.FilePattern;
			fileList.FileMakeIconExe = ListFileHtml5.Properties.Settings.Default.IconMaker;

			// ファイル作成
			int no = 1;
			foreach (string filename in e.Args) {
				fileList.SaveFileList(filename, no++);
				// Stops after number 9999 so that the output names keep four digits.
				if (no > 9999) { break; }
			}

			// 終了
			Environment.Exit(0);
		}
	}
}
