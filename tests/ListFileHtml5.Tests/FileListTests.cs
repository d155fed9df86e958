/*
 * Tests check that FileList writes one HTML page per input folder into the desktop folder, listing
 * the folder, its subfolders and links to its files with HTML-encoded paths. Each test builds a
 * temp tree with MakeFolder, configures a FileList from app settings with NewFileList, saves
 * folders numbered from 1 with Save, and reads the pages back through Output and Page. The
 * constructor must set XDG_DESKTOP_DIR before any save, and Dispose removes the whole tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace ListFileHtml5.Tests {
	// デスクトップは XDG_DESKTOP_DIR で一時フォルダに向ける(プロセス共通なので、このクラスだけで行う)
	public class FileListTests : IDisposable {
		/// <summary>
		/// A random name gives each test instance its own root, so tests do not share files.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string desktop;
		/// <summary>
		/// "a&amp;b&lt;c.txt" exercises HTML encoding, and the two "sub/" entries land in the
		/// subfolder that MakeFolder creates.
		/// </summary>
		private static readonly string[] Files = { "a.txt", "b.md", "c.log", "a&b<c.txt", "sub/d.txt", "sub/e.bin" };

		public FileListTests() {
			desktop = Path.Combine(root, "desktop");
			Directory.CreateDirectory(desktop);
			// The variable is process-wide, so the pages go to this instance's desktop.
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
		}

		public void Dispose() {
			// Recursive delete removes the inputs, pages and icon folders together.
			Directory.Delete(root, true);
		}

		// サブフォルダ付きの入力フォルダを作る
		private string MakeFolder(string name) {
			string folder = Path.Combine(root, name);
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			foreach (string file in Files) {
				File.WriteAllText(Path.Combine(folder, file), file);
			}
			return folder;
		}

		// App.Application_Startup と同じ組み立て
		private FileList NewFileList() {
			FileList fileList = new FileList();
			fileList.DriveNameDisable = Properties.Settings.Default.DriveNameDisable;
			fileList.FilePattern = Properties.Settings.Default.FilePattern;
			fileList.FileMakeIconExe = Properties.Settings.Default.IconMaker;
			return fileList;
		}

		private static void Save(FileList fileList, params string[] folders) {
			// The number advances for every argument, even a skipped one, which is why page 2
			// exists in Listing_SkipsAFileGivenAsAFolder.
			int no = 1;
			foreach (string folder in folders) {
				fileList.SaveFileList(folder, no++);
			}
		}

		// FileList は Windows と同じく "\\" でつなぐので、そのパスを見る
		private string Output(string name) {
			return desktop + "\\" + name;
		}

		private string[] Page(int no) {
			// D4 pads the number, so page 1 is read from "Files0001.html".
			return File.ReadAllLines(Output("Files" + no.ToString("D4") + ".html"));
		}

		private static void AssertLink(string[] page, string path) {
			string href = "<a href=\"" + WebUtility.HtmlEncode(path) + "\">";
			// Exactly one line must open with the encoded href and close with the encoded file
			// name, so duplicates also fail.
			Assert.Single(page, line => line.StartsWith(href) && line.EndsWith(WebUtility.HtmlEncode(Path.GetFileName(path)) + "</a><br>"));
		}

		[Fact]
		public void Listing_WritesOnePagePerFolder() {
			string one = MakeFolder("one");
			string two = MakeFolder("two");

			Save(NewFileList(), one, two);

			foreach (var (no, folder) in new[] { (1, one), (2, two) }) {
				string[] page = Page(no);
				// ヘッダ、フォルダ2行、ファイル6行、フッタ
				Assert.Equal(17, page.Length);
				Assert.Equal(new[] { "<!DOCTYPE html>", "<html lang=\"ja\">", "<head>", "<meta charset=\"UTF-8\">",
					"<title>ファイル一覧</title>", "</head>", "<body>", folder + "<br>" }, page.Take(8));
				Assert.Equal(new[] { "</body>", "</html>" }, page.Skip(15));
				Assert.Contains(Path.Combine(folder, "sub") + "<br>", page);
				foreach (string file in Files) {
					AssertLink(page, Path.Combine(folder, file));
				}
				Assert.Contains(page, line => line.EndsWith(">a&amp;b&lt;c.txt</a><br>"));
			}
		}

		[Fact]
		public void Listing_SkipsAFileGivenAsAFolder() {
			string one = MakeFolder("one");

			Save(NewFileList(), Path.Combine(one, "a.txt"), one);

			// The first argument is a file, so no page 1 is written.
			Assert.False(File.Exists(Output("Files0001.html")));
			Assert.Contains(one + "<br>", Page(2));
		}

		[Fact]
		public void FilePattern_ListsOnlyMatchingFilesInSubfolders() {
			string one = MakeFolder("one");
			FileList fileList = NewFileList();
			fileList.FilePattern = "*.txt,*.md";

			Save(fileList, one);

			string[] links = Page(1).Where(line => line.StartsWith("<a href=")).ToArray();
			// The comma-separated patterns keep a.txt, b.md, a&b<c.txt and sub/d.txt, and drop
			// c.log and sub/e.bin.
			Assert.Equal(4, links.Length);
			foreach (string file in new[] { "a.txt", "b.md", "a&b<c.txt", "sub/d.txt" }) {
				AssertLink(links, Path.Combine(one, file));
			}
		}

		[Fact]
		public void DriveNameDisable_DropsTheRoot() {
			string one = MakeFolder("one");
			FileList fileList = NewFileList();
			fileList.DriveNameDisable = true;

			Save(fileList, one);

			string[] page = Page(1);
			// For "C:\Temp\x\one", the root "C:\" has length 3, leaving "\Temp\x\one".
			string unrooted = "\\" + one.Substring(Path.GetPathRoot(one).Length);
			Assert.Contains(unrooted + "<br>", page);
			Assert.Contains(Path.Combine(unrooted, "sub") + "<br>", page);
			AssertLink(page, Path.Combine(unrooted, "sub/d.txt"));
			Assert.DoesNotContain(page, line => line.Contains(one));
		}

		[Fact]
		public void Icons_MadeByIconMakerBesideTheProgram() {
			string one = MakeFolder("one");

			Save(NewFileList(), one);

			string[] page = Page(1);
			string icons = Output("Files0001");
			foreach (string file in Files) {
				string png = Path.GetFileName(file) + ".png";
				byte[] bytes = File.ReadAllBytes(Path.Combine(icons, png));
				// The first four bytes must match the start of the PNG signature.
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
				Assert.Single(page, line => line.Contains("<img src=\"./" + WebUtility.HtmlEncode("Files0001/" + png) + "\">"));
			}
			// There is one PNG per listed file, with no extras.
			Assert.Equal(Files.Length, Directory.GetFiles(icons).Length);
		}

		[Fact]
		public void Icons_NoneWithoutIconMaker() {
			string one = MakeFolder("one");
			FileList fileList = NewFileList();
			fileList.FileMakeIconExe = "NoSuchIconMaker.exe";

			Save(fileList, one);

			// When the icon maker cannot be run, no icon folder is created and no img tags are
			// written.
			Assert.False(Directory.Exists(Output("Files0001")));
			Assert.DoesNotContain(Page(1), line => line.Contains("<img"));
		}
	}
}
