/*
 * Writes an HTML page on the desktop that lists every file under a folder and its subfolders as a
 * link, with an optional PNG icon made by an external tool. SaveFileList sets up the state for one
 * run (pattern list, icon folder and writer) and then calls the recursive GetFileList. GetFileList
 * writes through the shared streamWriter and reassigns targetPath and targetPathHtml for each
 * folder it visits. The properties must be set before SaveFileList is called, because it reads
 * them on every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.IO;
using System.Net;
using System.Reflection;

namespace ListFileHtml5 {
	class FileList {
		private StreamWriter streamWriter;
		private string targetPath;        // 処理中のファイルパス名
		private string targetPathHtml;    // 処理中のファイルパス名(Html用)

		private string[] filePatternList; // ファイル抽出条件の配列
		private string fileMakeIconExe;	  // アイコン画像変換用ツールフルパス
		private string iconDirectory;     // アイコン一時保存フォルダ
		private string desktopPath;       // デスクトップのフルパス名
		private bool iconUse;             // アイコン使用フラグ

		// プロパティ
		public bool DriveNameDisable { get; set; }
		public string FilePattern { get; set; }
		public string FileMakeIconExe { set => this.fileMakeIconExe = value; }

		// コンストラクタ
		public FileList() {
			DriveNameDisable = false;
			FilePattern = "*.*";
		}

		// html作成
		public int SaveFileList(string path, int no) {
			// フォルダでなければ作成しない
			if (!Directory.Exists(path)) { return -1; }

			// 対象パス名の編集
			if (DriveNameDisable) {
				targetPathHtml = GetTargetPath(path);
			}
			else {
				targetPathHtml = path;
			}
			targetPath = path;

			// ファイルパターンの設定
			SetFilePatternList();

			// 出力フォルダの設定
			desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			// Resolves the tool name against the executable's folder. If the setting is already a
			// full path, Path.Combine keeps that path as it is.
			fileMakeIconExe = Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileMakeIconExe);
    		if (File.Exists(fileMakeIconExe)) {
				this.iconUse = true;
    			// The icon folder and the HTML file share the number, so the page's relative image
    			// links resolve. For example, no 3 gives the folder Files0003 and the page
    			// Files0003.html.
    			iconDirectory = "Files" + no.ToString("D4");
		    	Directory.CreateDirectory(desktopPath + @"\" + iconDirectory);
			}
			else {
				this.iconUse = false;
			}

			// テキストファイル作成
			streamWriter = new StreamWriter(desktopPath + "\\" + "Files" + no.ToString("D4") + ".html", false, Encoding.GetEncoding("UTF-8"));

			// ヘッダ文字列作成
			streamWriter.Write("<!DOCTYPE html>"+ streamWriter.NewLine);
			streamWriter.Write("<html lang=\"ja\">" + streamWriter.NewLine);
			streamWriter.Write("<head>" + streamWriter.NewLine);
			streamWriter.Write("<meta charset=\"UTF-8\">" + streamWriter.NewLine);
			streamWriter.Write("<title>ファイル一覧</title>" + streamWriter.NewLine);
			streamWriter.Write("</head>" + streamWriter.NewLine);

			// 本文
			streamWriter.Write("<body>" + streamWriter.NewLine);
			// This catch only handles access errors on the top folder, because GetFileList catches
			// errors in subfolders itself. The closing tags below are still written either way.
			try {
				// 指定した path の下にあるファイルと、すべてのサブ フォルダーにあるファイルの名前の配列を取得
				GetFileList(path);
			}
			catch (UnauthorizedAccessException) {
				// アクセス権が無い場合はスキップしますが、内容のないフォルダが作成される
			}
			streamWriter.Write("</body>" + streamWriter.NewLine);
    		streamWriter.Write("</html>" + streamWriter.NewLine);

			// テキストファイルを閉じる
			streamWriter.Close();

			return 0; // Success
		}

		// 単一フォルダを解析してリストアップ（再帰処理）
		private void GetFileList(string path) {
			// 対象パス名の編集
			if (DriveNameDisable) {
				targetPathHtml = GetTargetPath(path);
			}
			else {
				targetPathHtml = path;
			}
			targetPath = path;

			// 「パス名<br>」の出力
			streamWriter.Write(WebUtility.HtmlEncode(targetPathHtml) + "<br>" + streamWriter.NewLine);

			// 指定したパス上のファイルとフォルダを表示
			// ファイル名パターンでフィルターする
	        foreach (string pattern in filePatternList) {
				// Each comma-separated pattern is searched on its own, so the files are grouped by
				// pattern in the order the patterns were given.
				foreach (string filePath in Directory.GetFiles(path, pattern)) {
		            string fileName = Path.GetFileName(filePath);

					// The real path goes to the icon tool, while the display path only goes into
					// the link.
					string targetFile = Path.Combine(targetPath, fileName);      // アイコンファイル作成
					string targetFileHtml = Path.Combine(targetPathHtml, fileName);

					// ファイル名の出力
					streamWriter.Write("<a href=\"" + WebUtility.HtmlEncode(targetFileHtml) + "\">");

					// アイコンファイル作成
					if (iconUse) {
						string pngName = fileName + ".png";
						// Each PNG is named after its file plus .png, so a.txt gives a.txt.png in
						// the icon folder.
						string pngPath = Path.Combine(desktopPath + @"\" + iconDirectory, pngName); // アイコンファイル作成
						SaveIconfile(targetFile, pngPath);
						streamWriter.Write("<img src=\"./" + WebUtility.HtmlEncode(iconDirectory + @"/" + pngName) + "\">");
					}
					
					streamWriter.Write(WebUtility.HtmlEncode(fileName)); // ファイル名を出力する
					streamWriter.Write("</a><br>" + streamWriter.NewLine);
				}
			}

			// サブフォルダを再帰的にたどる
			foreach (string sub in Directory.GetDirectories(path)) {
				try {
					GetFileList(sub);
				}
				catch (UnauthorizedAccessException) {
					// アクセス権が無いサブフォルダはスキップして、次のフォルダへ進む
				}
			}
		}

		// 対象パス編集(絶対パス化なら、ドライブ文字列削除)
		private string GetTargetPath(string basePath) {
			string retVal = basePath;
			// For example, C:\Data\A has the root C:\ (3 characters), which gives \Data\A.
			// Relative paths are returned unchanged.
			if (Path.IsPathRooted(basePath)) {
				string drive = Path.GetPathRoot(basePath);
				retVal = "\\" + basePath.Remove(0, drive.Length);
			}
			return retVal;
		}

		// ファイル抽出条件の設定
		private void SetFilePatternList() {
			// For example, *.txt,*.csv becomes two patterns, while a string with no comma stays
			// one pattern.
			this.filePatternList = FilePattern.Split(',');
		}

		// アイコン画像ファイル作成
		private bool SaveIconfile(string fileName, string filePng) {
			// ファイル名、出力ファイル名を渡して実行
			Process.Start(fileMakeIconExe, "\"" + fileName + "\" \"" + filePng + "\"").WaitForExit();

			return true;
		}

	}
}
