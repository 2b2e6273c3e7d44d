/*
 * Checks the text tables in workdacar. languagestr is one flat array with maxlanguagestrs slots
 * per language, read at languagepos*maxlanguagestrs+id; loadtimezonestr fills the time zone list.
 * One test scans the source in src for every id the code asks for and requires text for each id in
 * all three languages. Tests that change the static languagepos restore it in a finally block, so
 * later tests in the shared engine collection see the old value.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("engine")]
public class LanguageTests
{
    [Fact]
    public void GetlanguagestrReadsEachLanguage()
    {
        workdacar.loadlanguagestr();
        int keep = workdacar.languagepos;
        try
        {
            workdacar.languagepos = 0;
            // Id 58 is read at offset languagepos*maxlanguagestrs+58, so the same id gives a
            // different text in each language.
            Assert.Equal("上班", workdacar.getlanguagestr(58));
            workdacar.languagepos = 1;
            Assert.Equal("Clock in", workdacar.getlanguagestr(58));
            workdacar.languagepos = 2;
            Assert.Equal("确认", workdacar.getlanguagestr(112));
        }
        finally { workdacar.languagepos = keep; }
        // An id without a text stays empty, not null.
        Assert.Equal(string.Empty, workdacar.languagestr[2 * workdacar.maxlanguagestrs + 299]);
    }

    [Fact]
    public void EveryIdTheCodeAsksForHasTextInAllThree()
    {
        // Walks up from the test output folder until it reaches a folder that contains src.
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "src"))) dir = Path.GetDirectoryName(dir);
        // Directory.GetFiles without a search option reads only the top level of src.
        string code = string.Concat(Directory.GetFiles(Path.Combine(dir, "src"), "*.cs").Select(File.ReadAllText));
        // Collects literal ids from getlanguagestr(n) calls and from direct indexing of
        // languagestr. An index with no "+ n" counts as id 0.
        var ids = Regex.Matches(code, @"getlanguagestr\s*\(\s*(\d+)").Select(m => int.Parse(m.Groups[1].Value))
            .Concat(Regex.Matches(code, @"languagestr\[languagepos \* maxlanguagestrs\s*(?:\+\s*(\d+))?\]")
                .Select(m => m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0))
            .Append(59) // getlanguagestr(58 + j % 2)
            .Distinct().ToList();
        // A lower bound on the number of ids, so the check cannot pass because the patterns
        // matched nothing.
        Assert.True(ids.Count > 170);
        workdacar.loadlanguagestr();
        foreach (int id in ids)
            for (int lang = 0; lang < 3; lang++)
                Assert.False(string.IsNullOrWhiteSpace(workdacar.languagestr[lang * workdacar.maxlanguagestrs + id]), "id " + id + " language " + lang);
    }

    [Fact]
    public void TimeZoneSearchFindsTaipeiAt284()
    {
        int keep = workdacar.languagepos;
        // Empties the list and the count first, so the load is checked from a clean state.
        workdacar.timezonestr.Clear();
        workdacar.timezones = 0;
        workdacar.loadtimezonestr();
        try
        {
            // Index 284 must exist before it can be the fallback position.
            Assert.True(workdacar.timezones > 284);
            workdacar.gettimezoneposfromstr("Europe/Berlin");
            // A real id lands somewhere else, so the 284 checked next can only come from the
            // fallback.
            Assert.NotEqual(284, workdacar.timezonepos);
            // A stored id of 5 characters or fewer falls back to Asia/Taipei.
            workdacar.gettimezoneposfromstr("");
            Assert.Equal(284, workdacar.timezonepos);
            Assert.Equal("Asia/Taipei", workdacar.gettimezoneposstr());
            // Language 1 gives the plain zone id; language 0 gives a name containing 台北.
            workdacar.languagepos = 1;
            Assert.Equal("Asia/Taipei", workdacar.getnowtimezonstr());
            workdacar.languagepos = 0;
            Assert.Contains("台北", workdacar.getnowtimezonstr());
        }
        finally { workdacar.languagepos = keep; }
    }
}
