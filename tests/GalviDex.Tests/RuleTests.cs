using System;
using System.Globalization;
using System.Threading;
using Datos.WTNT.Util;
using GalviDex.Base;
using GalviDex.Shared.Entities.Validation;
using Xunit;

namespace GalviDex.Tests
{
    public class RuleTests
    {
        public RuleTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

        [Fact]
        public void TimeSpanFormat_ReadsClockTimesAndNumbersOfItsUnit()
        {
            Assert.True(WTTimeSpanFormatter.TryParse("1:30", "s", out TimeSpan t) && t == TimeSpan.FromSeconds(90));
            Assert.True(WTTimeSpanFormatter.TryParse("2:00:05", "s", out t) && t == TimeSpan.FromSeconds(7205));
            Assert.True(WTTimeSpanFormatter.TryParse(" 90 s", "s", out t) && t == TimeSpan.FromSeconds(90));
            Assert.True(WTTimeSpanFormatter.TryParse("1.5", "min", out t) && t == TimeSpan.FromSeconds(90));
            Assert.False(WTTimeSpanFormatter.TryParse("-5", "s", out t));
            Assert.False(WTTimeSpanFormatter.TryParse("1:2:3:4", "s", out t));
            Assert.False(WTTimeSpanFormatter.TryParse("", "s", out t));
            Assert.Equal("90", TimeSpan.FromSeconds(90).ToDisplayString("s"));
            Assert.Equal("1.5", TimeSpan.FromSeconds(90).ToDisplayString("min"));
        }

        [Fact]
        public void PercentFormat_ReadsWithOrWithoutTheSign()
        {
            Assert.True(WTPercentValueFormatter.TryParse("76 %", out float p) && Math.Abs(p - 0.76f) < 1e-6);
            Assert.True(WTPercentValueFormatter.TryParse("5%", out p) && Math.Abs(p - 0.05f) < 1e-6);
            Assert.False(WTPercentValueFormatter.TryParse("half", out p));
            Assert.False(WTPercentValueFormatter.TryParse(null, out p));
        }

        [Fact]
        public void Validators_GiveTheValueOrTheErrorAndRaiseIt()
        {
            var nullable = new NumericTypeValidator<int?>();
            object raised = "none";
            nullable.Validated += (s, e) => raised = e.Value;
            Assert.Null(nullable.Validate(""));
            Assert.Null(raised);
            Assert.Equal(12, nullable.Validate("12"));
            Assert.IsAssignableFrom<Exception>(nullable.Validate("12a"));
            Assert.IsAssignableFrom<Exception>(raised);

            Assert.IsAssignableFrom<Exception>(new IntValueDefinedValidator().Validate(""));
            Assert.Equal(new DateTime(2026, 1, 2), new BaseTypeValidator<DateTime>().Validate("2026-01-02"));

            var all = new ValidatorContainer { new NumericTypeValidator<float>(), new WTPercentValueValidator() };
            Assert.Equal(0.5f, all.Validate("50"));
            Assert.IsAssignableFrom<Exception>(all.Validate("x"));
        }

        [Fact]
        public void LauncherArguments_FollowTheSuiteConventions()
        {
            // only a null database path falls back to the front end's; an empty one is kept
            Assert.Equal(" /dbpath:\"\" /culture:en-US /user:", new WTExpertAppLauncher("a.exe", null, "").CmdLine);
            Assert.Contains("/dbpath:\"" + Datos.WTNT.Util.WTIO.LanriNorMDEPath + "\"", new WTExpertAppLauncher("a.exe").CmdLine);
            Assert.Equal(" /Tool:7 /Path:" + Datos.WTNT.Util.WTDataPaths.Temp, new CustomToolAppLauncher("t.exe", 7).CmdLine);
            Assert.Equal("--wt \"" + Datos.WTNT.Util.WTIO.LanriNorMDEPath + "\" --action upgrade", new WTDBManagerAppLauncher("upgrade", false).CmdLine);
        }
    }
}
