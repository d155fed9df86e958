// IconViewer2.exe の代わり(スタブ): ファイルに関連付けられたアイコンを PNG で保存する
using System.Drawing;
using System.Drawing.Imaging;

namespace IconViewer2 {
	class Program {
		// 引数: 対象ファイル名、出力PNGファイル名
		static void Main(string[] args) {
			using (Icon icon = Icon.ExtractAssociatedIcon(args[0]))
			using (Bitmap bitmap = icon.ToBitmap()) {
				bitmap.Save(args[1], ImageFormat.Png);
			}
		}
	}
}
