using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as the start joins it: the scene of example/, driven by its commands.</summary>
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    private void Launch(string culture = "en-US")
    {
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Console.SetOut(output);
        Program.Launch();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    private string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Program.Command(command);
        return output.ToString().Substring(start);
    }

    private static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    [Fact]
    public void LaunchShowsTheMenuInTheSystemLanguageThenHidesIt()
    {
        Launch("de-DE");
        GameObject menu = Program.Find("ToddlerMenu");
        var texts = Get<InitializationLanguageMenu>("Content");
        Assert.Equal(texts.textsLanguage[0], texts.allMenuTexts.Select(text => text.text));
        Assert.Equal("Kategorie1 Beispiel", Get<Text>("Category1").text);
        Assert.Equal(0, Get<Dropdown>("Dropdown").value);
        Assert.Equal(new[] { true, false, false }, new[] { "German", "Russian", "English" }.Select(language => Program.Find(language).transform.GetChild(0).GetComponent<Image>().enabled));
        Assert.True(Program.Find("Home").activeSelf);
        Assert.All(new[] { "Zoo", "Farm", "Forest" }, name => Assert.Null(Program.Find(name)));
        Assert.Equal(new[] { "Tabs/Active", "Tabs/Basic", "Tabs/Basic", "Tabs/Basic" }, new[] { "HomeTab", "ZooTab", "FarmTab", "ForestTab" }.Select(tab => Get<Image>(tab).sprite.name));
        GridLayoutGroup table = Program.Find("Cat").transform.parent.GetComponent<GridLayoutGroup>();
        Assert.Equal(4, table.constraintCount);
        Assert.Equal((1080 - 120) / 3f, table.cellSize.x);
        Assert.Equal((1920 - 0.12f * 1920 - 40) / 4, table.cellSize.y, 3);

        Do("wait 0.05");
        Assert.True(menu.activeSelf);
        Do("wait 0.05");
        Assert.False(menu.activeSelf);
        Assert.Equal(4, menu.transform.GetSiblingIndex());
        Assert.Single(Regex.Matches(output.ToString(), "Analytics Appstart"));
        Assert.EndsWith("Analytics flush\n", Do("quit"));
    }
}
