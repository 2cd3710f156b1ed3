/*
 * Unit tests for Common's helpers: relative preview dates, padded lengths, the title fallback, the
 * MD5 hex digest and the database time format.
 */
using System;
using Sheduler;
using Xunit;

public class CommonTests
{
	private readonly Common common = new Common();

	[Fact]
	public void PreviewNamesTheCalendarDay()
	{
		// Both stamps are one minute before midnight, so they fall on yesterday and the day before
		// by calendar day, however little time has passed since.
		DateTime lateYesterday = DateTime.Today.AddMinutes(-1);
		DateTime lateDayBefore = lateYesterday.AddDays(-1);

		Assert.Equal("Never", common.FormatDateTimeForPreview(""));
		Assert.Equal("Today " + DateTime.Today.ToShortTimeString(), common.FormatDateTimeForPreview(DateTime.Today.ToString()));
		Assert.Equal("Yesterday " + lateYesterday.ToShortTimeString(), common.FormatDateTimeForPreview(lateYesterday.ToString()));
		Assert.Equal(lateDayBefore.ToShortDateString() + " " + lateDayBefore.ToShortTimeString(), common.FormatDateTimeForPreview(lateDayBefore.ToString()));
	}

	[Fact]
	public void LengthsArePaddedAndKeepAllHours()
	{
		Assert.Equal("01:05:07", common.FormatLength(1, 5, 7));
		// Hours are not wrapped or turned into days: 100 hours stays 100:00:00.
		Assert.Equal("100:00:00", common.FormatLength(100, 0, 0));
		// The asserts show the string is milliseconds: 3907000 = 3600000 + 300000 + 7000, that is
		// 1 h 5 min 7 s.
		Assert.Equal("01:05:07", common.FormatLength2("3907000"));
		Assert.Equal("100:00:00", common.FormatLength2("360000000"));
		Assert.Equal("25:00:00", common.FormatLength2("90000000"));
	}

	[Fact]
	public void TitleFallsBackToTheFileName()
	{
		Assert.Equal("Artist - Title", common.CombineTitle("Artist", "Title", "/music/song.mp3"));
		// An empty artist or title gives "[T] " plus the file name without folder or extension,
		// with its spaces kept.
		Assert.Equal("[T] song one", common.CombineTitle("", "Title", "/music/song one.mp3"));
		Assert.Equal("[T] song", common.CombineTitle("Artist", "", "/music/song.ogg"));
	}

	[Fact]
	public void HashAndDatabaseTimeFormats()
	{
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", common.GetMD5Hash("hello"));
		Assert.Equal("2026-03-04 05:06:07", common.FormatDateTimeForDb(new DateTime(2026, 3, 4, 5, 6, 7)));
	}
}
