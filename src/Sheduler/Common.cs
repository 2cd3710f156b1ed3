/*
 * Helpers that turn track data into text for the interface and the database. GetMD5Hash gives a
 * lowercase hex MD5 digest of a string's UTF-8 bytes. ToolTipCreator builds a multi-line tooltip
 * from a track DataRow and passes its date columns through FormatDateTimeForPreview. The two
 * length formatters zero-pad each field of an hours:minutes:seconds string. CombineTitle builds a
 * display title.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace Sheduler
{
	internal class Common
	{
		public string GetMD5Hash(string input)
		{
			var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
			bytes = md5.ComputeHash(bytes);

			var s = new System.Text.StringBuilder();

			foreach (byte b in bytes) {
				// Each byte becomes two hex digits, so the 16-byte digest always yields 32
				// characters.
				s.Append(b.ToString("x2").ToLower());
			}
			return s.ToString();
		}

		public string ToolTipCreator(DataRow row)
		{
			string rtn = "";
			
			rtn += "Count played: " + row["count_played"];
			rtn += Environment.NewLine + "Last played: " + FormatDateTimeForPreview(row["last_played"].ToString());
			rtn += Environment.NewLine + "Imported: " + FormatDateTimeForPreview(row["imported"].ToString());
			rtn += Environment.NewLine + "Year: " + row["year"];
			rtn += Environment.NewLine + "Genre: " + row["genre"];
			rtn += Environment.NewLine + "Album: " + row["album"];
			
			return rtn;
		}
		public string FormatLength(int hour, int min, int sec){
			
			string timestr = string.Format("{0:G}:{1:G}:{2:G}", hour, min, sec);
			string[] timearr = timestr.Split(new char[]{':'});

			// Only a single-digit field gets a leading zero, so FormatLength(1, 5, 30) gives
			// "01:05:30", while fields of 100 or more keep all their digits.
			for (int i = 0; i < timearr.Length; i++){
				if (timearr[i].Length < 2){
					timearr[i] = "0" + timearr[i];
				}
			}

			return string.Join(":", timearr);
		}

		public string FormatLength2(string miliseconds){
			
			// Whole hours are kept, so 90000000 ms (25 hours) shows as "25:00:00".
			var t = TimeSpan.FromMilliseconds(Convert.ToDouble(miliseconds));

			// Minutes and Seconds are the 0-59 components, unlike TotalHours, which keeps every
			// whole hour.
			string timestr = ((int)t.TotalHours).ToString() + ':' +  t.Minutes + ':' + t.Seconds;
			
			
			string[] timearr = timestr.Split(new char[]{':'});

			for (int i = 0; i < timearr.Length; i++){
				if (timearr[i].Length < 2){
					timearr[i] = "0" + timearr[i];
				}
			}

			return string.Join(":", timearr);
		}

		public string FormatDateTimeForDb(DateTime tm)
		{
			// Fixed, zero-padded 24-hour layout, so the result does not depend on the current
			// culture.
			return tm.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public string FormatDateTimeForPreview(string FormatedString)
		{
			// An empty column value, such as a track never played, reads "Never" instead of
			// reaching Parse.
			if (FormatedString == "") {
				return "Never";
			}
			
			// Parses with the current culture and throws FormatException on text it cannot read.
			DateTime dt = DateTime.Parse(FormatedString);

			// Same-day checks compare short date strings against the local clock, so the time of
			// day is ignored.
			if (dt.ToShortDateString() == DateTime.Now.ToShortDateString()) {
				return "Today " + dt.ToShortTimeString();
			}

			if (dt.ToShortDateString() == DateTime.Now.AddDays(-1).ToShortDateString()) {
				return "Yesterday " + dt.ToShortTimeString();
			}
			
			return dt.ToShortDateString() + " " + dt.ToShortTimeString();
		}		
			
		public string CombineTitle(string Artist, string Title, string FilePath)
		{
			// When either tag is empty, the file name is used, so "C:\music\a.mp3" becomes "[T]
			// a".
			if (Artist == "" | Title == "") {
				return "[T] " + Path.GetFileNameWithoutExtension(FilePath);
			}

			return Artist + " - " + Title;
		}
	}
}
