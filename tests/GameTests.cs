/*
 * Drives the whole game through text commands and checks the scene objects and the console text
 * that result. Each test calls Launch, which sets the culture, sends Console output into one
 * StringWriter and starts the program. Do then passes commands such as wait, tap, pick, screen and
 * quit to Program.Command and returns only the text written during that call. The helpers find
 * scene objects by name through Program.Find. The purchase switches are static, so the constructor
 * resets them, and xUnit builds a new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as the start joins it: the scene of example/, driven by its commands.</summary>
public class GameTests
{
    /// <summary>
    /// Never cleared, so asserts on output.ToString() see everything printed since the first Launch
    /// in the test, while Do cuts out only its own part.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // UnityPurchasing's switches are static, so a paying flag or a receipt set by one test
        // would carry into the next one without this reset.
        UnityPurchasing.testPays = false;
        UnityPurchasing.testReceipts.Clear();
    }

    private void Launch(string culture = "en-US")
    {
        // Set before Program.Launch so that the launch reads it; with de-DE the game starts in
        // German, as the first test checks.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Console.SetOut(output);
        Program.Launch();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    private string Do(params string[] commands)
    {
        // The length is taken before the commands run so the result holds only their text; e.g.
        // with 120 characters already written, Substring(120) drops those.
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Program.Command(command);
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// Program.Find gives null for an object that is not in the scene (tests assert this), so Get
    /// fails with a null reference on such a name.
    /// </summary>
    private static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    /// <summary>
    /// The lock's keys are the objects named 1 to 9, so index 0 of the array holds key 1.
    /// </summary>
    private static Image[] Numbers() => Enumerable.Range(1, 9).Select(number => Get<Image>(number.ToString())).ToArray();

    private static bool PackBlocked()
    {
        Transform pack = Program.Find("Pack").transform;
        // A pack counts as blocked only when its Button is disabled and the images of both its
        // first and second child are shown.
        return !pack.GetComponent<Button>().enabled && pack.GetChild(0).GetComponent<Image>().enabled && pack.GetChild(1).GetComponent<Image>().enabled;
    }

    private static float[] Anchors(Transform part)
    {
        RectTransform rect = (RectTransform)part;
        // Order is min x, min y, max x, max y, the order of the expected arrays in the layout
        // test.
        return new[] { rect.anchorMin.x, rect.anchorMin.y, rect.anchorMax.x, rect.anchorMax.y };
    }

    /// <summary>The dropdown's lists and the lock's number cells follow their panels' heights.</summary>
    private static void AssertSizesFollowTheirPanels()
    {
        BehaviorDropdownUI dropdown = Get<BehaviorDropdownUI>("Dropdown");
        // Each list item is 0.8 of the dropdown's height and the template holds three items; e.g.
        // a dropdown 100 high needs a template 240 high and content and items 80 high.
        float item = ((RectTransform)dropdown.transform).rect.height * 0.8f;
        Assert.Equal((item * 3, item, item), (dropdown.tamplate.sizeDelta.y, dropdown.content.sizeDelta.y, dropdown.item.sizeDelta.y));
        RectTransform numbers = (RectTransform)Program.Find("Numbers").transform;
        // Cells are square, with a side of the panel height over 3.55; e.g. a panel 355 high gives
        // cells of 100 by 100.
        Assert.Equal(Vector2.one * (numbers.rect.height / 3.55f), numbers.GetComponent<GridLayoutGroup>().cellSize);
    }

    /// <summary>
    /// Tabs in the order Home, Zoo, Farm, Forest; the chosen tab has the sprite Tabs/Active and the
    /// others Tabs/Basic.
    /// </summary>
    private static IEnumerable<string> TabSprites() => new[] { "HomeTab", "ZooTab", "FarmTab", "ForestTab" }.Select(tab => Get<Image>(tab).sprite.name);

    /// <summary>
    /// The first child of each language button is its frame, which is lit for the chosen language,
    /// in the order German, Russian, English.
    /// </summary>
    private static IEnumerable<bool> LitFrames() => new[] { "German", "Russian", "English" }.Select(language => Program.Find(language).transform.GetChild(0).GetComponent<Image>().enabled);

    /// <summary>The answer to the sum that the parents' lock shows.</summary>
    private static int Answer()
    {
        string sum = Get<Text>("Question").text;
        // Reads a sum of two single digits as characters: "5+4" gives 9 and "7-3" gives 7 - 3 = 4.
        // The text must start with digit, sign, digit.
        return sum[1] == '+' ? sum[0] - '0' + (sum[2] - '0') : sum[0] - '0' - (sum[2] - '0');
    }

    private static Image[] Choices() => Enumerable.Range(1, 4).Select(choice => Get<Image>("Choice" + choice)).ToArray();

    /// <summary>Runs frames until a guess round asks its question; returns the animal asked for.</summary>
    private string Question(string said)
    {
        // Waits at most 600 frames of 0.01 s, so 6 seconds, for a Question sound, then takes the
        // animal from "Play Cat/Question/English" as Cat. If no question is played, it returns an
        // empty string.
        for (int frame = 0; frame < 600 && !said.Contains("/Question/"); frame++) said += Do("wait 0.01");
        return Regex.Match(said, "Play (\\w+)/Question/English").Groups[1].Value;
    }

    /// <summary>
    /// Choice sprites are named animal/index, and the slash keeps "Cat" from matching a longer name
    /// that starts with Cat; Single throws if no cell, or more than one, shows the animal.
    /// </summary>
    private static Image Showing(string animal) => Choices().Single(choice => choice.sprite.name.StartsWith(animal + "/"));

    /// <summary>Opens the parents' area as a parent does: the sum's answer.</summary>
    private void Unlock()
    {
        // The short wait lets the launch menu close before the Parents button is tapped.
        Do("wait 0.2", "tap Parents");
        // The right answer needs another second before the lock panel closes and the parents' area
        // opens, as the lock test shows.
        Do("tap " + Answer(), "wait 1");
    }

    [Fact]
    public void LaunchShowsTheMenuInTheSystemLanguageThenHidesIt()
    {
        Launch("de-DE");
        GameObject menu = Program.Find("ToddlerMenu");
        var texts = Get<InitializationLanguageMenu>("Content");
        Assert.Equal(texts.textsLanguage[0], texts.allMenuTexts.Select(text => text.text));
        Assert.Equal("Kategorie1 Beispiel", Get<Text>("Category1").text);
        Assert.Equal(0, Get<Dropdown>("Dropdown").value);
        Assert.Equal(new[] { true, false, false }, LitFrames());
        Assert.True(Program.Find("Home").activeSelf);
        Assert.All(new[] { "Zoo", "Farm", "Forest" }, name => Assert.Null(Program.Find(name)));
        Assert.Equal(new[] { "Tabs/Active", "Tabs/Basic", "Tabs/Basic", "Tabs/Basic" }, TabSprites());
        GridLayoutGroup table = Program.Find("Cat").transform.parent.GetComponent<GridLayoutGroup>();
        Assert.Equal(4, table.constraintCount);
        // In portrait 1080 by 1920 the cells are (1080 - 120) / 3 = 320 wide and (1920 - 230.4 -
        // 40) / 4 = 412.4 high, checked to 3 decimals.
        Assert.Equal((1080 - 120) / 3f, table.cellSize.x);
        Assert.Equal((1920 - 0.12f * 1920 - 40) / 4, table.cellSize.y, 3);

        // The menu is still up 0.05 s after launch and is gone by 0.1 s.
        Do("wait 0.05");
        Assert.True(menu.activeSelf);
        Do("wait 0.05");
        Assert.False(menu.activeSelf);
        Assert.Equal(4, menu.transform.GetSiblingIndex());
        // Appstart is logged once for the launch.
        Assert.Single(Regex.Matches(output.ToString(), "Analytics Appstart"));
        Assert.EndsWith("Analytics flush\n", Do("quit"));
    }

    [Fact]
    public void TabShowsItsCategoryAndResetsTheLockNumbers()
    {
        Launch();
        // Tabs are numbered from 1, so the Zoo tab, the second one, logs PressTab2.
        Assert.Contains("Analytics PressTab2", Do("wait 0.2", "tap ZooTab"));
        Assert.Null(Program.Find("Home"));
        Assert.NotNull(Program.Find("Lion"));
        Assert.Equal(new[] { "Tabs/Basic", "Tabs/Active", "Tabs/Basic", "Tabs/Basic" }, TabSprites());

        Do("tap Parents");
        // For an answer from 1 to 9, Answer() % 9 + 1 is always another key in 1 to 9: 4 gives 5
        // and 9 gives 1.
        Do("tap " + (Answer() % 9 + 1));
        Assert.Contains(Numbers(), number => number.color == Color.red);
        Assert.All(Numbers(), number => Assert.False(number.GetComponent<Button>().interactable));
        // Changing tab resets the keys at once, with no wait, to white and tappable.
        Do("tap HomeTab");
        Assert.All(Numbers(), number => Assert.True(number.color == Color.white && number.GetComponent<Button>().interactable));
    }

    [Fact]
    public void TappedAnimalSlidesUpWithItsNextPictureSoundAndWord()
    {
        Launch();
        string said = Do("wait 0.2", "tap Cat");
        Transform picture = Program.Find("Picture").transform;
        // Just after the tap the picture is below -0.9 × 1920 = -1728, near the bottom edge, and
        // 0.4 s later it rests at the centre, scaled to 1.05.
        Assert.True(picture.localPosition.y < -0.9f * 1920);
        said += Do("wait 0.4");
        Assert.Equal(Vector3.zero, picture.localPosition);
        Assert.Equal(1.05f, picture.localScale.x);
        for (int tap = 0; tap < 5; tap++)
        {
            // The first pass reuses the text of the first tap; later passes tap Cat again and wait
            // for the sound and the word.
            said = tap == 0 ? said + Do("wait 6") : Do("tap Cat", "wait 6");
            Assert.Matches("Play Cat/Sound/[0-3]\\n(.*\\n)*Play Cat/Word/English\\n", said);
            // The four pictures cycle, so the fifth tap shows Cat/0 again, while the analytics
            // index counts from 1 (tap % 4 + 1).
            Assert.Equal("Cat/" + tap % 4, Get<Image>("Picture").sprite.name);
            Assert.Contains("Analytics PressAnimalTab1Index" + (tap % 4 + 1), said);
        }
        // The Fox has only sounds 0 and 1, and the Forest tab is number 4.
        Assert.Matches("Play Fox/Sound/[01]\n(.*\n)*Analytics PressAnimalTab4Index1\n", Do("tap ForestTab", "tap Fox"));
    }

    [Fact]
    public void ClosedPictureSlidesDownAndSilencesTheWord()
    {
        Launch();
        Do("wait 0.2", "tap Cat", "wait 0.4", "tap Picture");
        GameObject picture = Program.Find("Picture");
        // Tapping the picture mid-rest starts it sliding down, so right after the tap it is
        // between the top and the bottom.
        Assert.InRange(picture.transform.localPosition.y, -1920, -1);
        // The word that was due after the opening is not played once the picture is closed.
        Assert.DoesNotContain("Word", Do("wait 0.4", "wait 5"));
        Assert.False(picture.activeSelf);
        Assert.Equal(-1920, picture.transform.localPosition.y);

        // A picture closed while it is still sliding up turns back from where it is, never jumping
        // up first.
        Do("tap Cat", "wait 0.1");
        float sliding = picture.transform.localPosition.y;
        Do("tap Picture");
        Assert.InRange(picture.transform.localPosition.y, -1920, sliding - 1);
        Do("wait 0.5");
        Assert.False(picture.activeSelf);
    }

    [Fact]
    public void LockOpensTheParentsAreaOnlyForTheRightSum()
    {
        Launch();
        Do("wait 0.2", "tap Parents");
        // The lock panel is the third child of ToddlerMenu.
        GameObject lockPanel = Program.Find("ToddlerMenu").transform.GetChild(2).gameObject;
        Assert.True(lockPanel.activeSelf);
        Do("tap " + (Answer() % 9 + 1));
        Assert.Contains(Numbers(), number => number.color == Color.red);
        Assert.All(Numbers(), number => Assert.False(number.GetComponent<Button>().interactable));
        // After a wrong key the keys stay red and locked for up to a second, then return to white
        // and tappable while the lock stays open.
        Do("wait 1");
        Assert.All(Numbers(), number => Assert.True(number.color == Color.white && number.GetComponent<Button>().interactable));
        Assert.True(lockPanel.activeSelf);

        Do("tap " + Answer());
        Assert.Contains(Numbers(), number => number.color == Color.green);
        // After the right key, the Content animator gets the Start trigger and then
        // OpenToddlerHeroHud is logged, in that order, within a second.
        Assert.EndsWith("Animator Content trigger Start\nAnalytics OpenToddlerHeroHud\n", Do("wait 1"));
        Assert.False(lockPanel.activeSelf);
        Animator animator = Get<Animator>("Content");
        Assert.True(animator.enabled);
        Do("wait 0.6");
        // The animator is turned off again by 0.6 s later.
        Assert.False(animator.enabled);
        // Closing and tapping Parents again shows the lock once more.
        Do("tap Close", "tap Parents");
        Assert.True(lockPanel.activeSelf);
    }

    [Fact]
    public void ChosenLanguageSpeaksTheNextWord()
    {
        Launch();
        Unlock();
        // Option 0 of the dropdown is German.
        Do("pick Dropdown 0");
        Assert.Equal("German", GameData.In.language);
        Do("tap Russian");
        Assert.Equal("Russian", GameData.In.language);
        Assert.Equal(new[] { false, true, false }, LitFrames());
        // The language chosen in the parents' area is used for the next word spoken.
        Assert.Contains("Play Cat/Word/Russian", Do("tap Close", "tap Cat", "wait 6"));
    }

    [Fact]
    public void WriteUsOpensAnEmptyMail()
    {
        Launch();
        Unlock();
        // The mail link carries an empty subject and body.
        Assert.Equal("OpenURL mailto:support@kids-games.example?subject=&body=\n", Do("tap WriteUs"));
    }

    [Fact]
    public void OnlyTheThirdLaunchAsksForARating()
    {
        // Deleting the prefs file beside the test binaries makes the launch count start from zero
        // within this test.
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        var asked = new List<bool>();
        for (int launch = 1; launch <= 4; launch++)
        {
            Launch();
            asked.Add(Program.Find("RatePanel") != null);
            // The market link carries the app's identifier.
            if (launch == 3) Assert.Equal("OpenURL market://details?id=" + Application.identifier + "\n", Do("tap Rate"));
        }
        Assert.Equal(new[] { false, false, true, false }, asked);
    }

    [Fact]
    public void RightPictureMovesGrowsSpeaksThenTheRoundRestarts()
    {
        Launch();
        Unlock();
        string animal = Question(Do("tap Guess"));
        GridLayoutGroup table = Program.Find("Choice1").transform.parent.GetComponent<GridLayoutGroup>();
        // For a 1080 by 1920 screen the choice cells are half the width and half the height, less
        // 40: 500 by 920.
        Assert.Equal((540 - 40, 960 - 40), (table.cellSize.x, table.cellSize.y));
        Assert.Equal(4, Choices().Select(choice => choice.sprite.name.Split('/')[0]).Distinct().Count());
        Assert.False(GameData.In.blueScreen.enabled);
        Image right = Showing(animal), wrong = Choices().First(choice => choice != right);
        // The cell position is kept to check that the picture returns there after the round.
        Vector3 cell = right.transform.position;

        Do("tap " + wrong.name);
        Assert.Equal(Color.red, wrong.color);
        string said = Do("tap " + right.name);
        Assert.Equal(Color.green, right.color);
        // Taps after the right answer, including a second tap on the right picture, must not start
        // another sound; only one /Sound/ is allowed.
        said += Do(Choices().Select(choice => "tap " + choice.name).Append("wait 5.1").ToArray());
        Assert.Single(Regex.Matches(said, "/Sound/"));
        // The right picture moves to the screen centre, 540 by 960.
        Assert.Equal(new Vector3(540, 960, 0), right.transform.position);
        // A width of 500 grows to between 1060 and 1085, a scale of 2.12 to 2.17.
        Assert.InRange(500 * right.transform.localScale.x, 1060, 1060 + 500 * 0.05f);
        // The sound played has the same index as the right picture's sprite.
        Assert.Matches("Play " + animal + "/Sound/" + right.sprite.name.Split('/')[1] + "\n(.*\n)*Play " + animal + "/Word/English\n", said);

        // Waits up to 1.2 s for the picture to lose its green; at that point the blue screen is on
        // and the picture is back in its cell at scale 1.
        for (int frame = 0; frame < 120 && right.color != Color.white; frame++) Do("wait 0.01");
        Assert.True(GameData.In.blueScreen.enabled);
        Assert.Equal(cell, right.transform.position);
        Assert.Equal(Vector3.one, right.transform.localScale);
        Assert.All(Choices(), choice => Assert.Equal(Color.white, choice.color));
        Image next = Showing(Question(""));
        Vector3 nextCell = next.transform.position;
        // Leaving with Back in the middle of a right answer must still restore the cells: on the
        // next Guess the picture is in place and every choice is white.
        Do("tap " + next.name, "wait 1", "tap Back");
        Assert.Null(Program.Find("Choice1"));
        Do("tap Guess");
        Assert.Equal(nextCell, next.transform.position);
        Assert.All(Choices(), choice => Assert.Equal(Color.white, choice.color));
    }

    [Fact]
    public void RightAnimalDoesNotRepeatUntilEveryAnimalHadItsTurn()
    {
        Launch();
        Unlock();
        int animals = DataPictures.In.listPictures.Count;
        var asked = new List<string>();
        string said = Do("tap Guess");
        for (int round = 0; round < 2 * animals; round++)
        {
            asked.Add(Question(said));
            // After the right tap, 5.9 s covers the sound and word before the next question is
            // awaited.
            said = Do("tap " + Showing(asked[round]).name, "wait 5.9");
        }
        // Both the first round of animals and the next one ask every animal exactly once.
        Assert.Equal(animals, asked.Take(animals).Distinct().Count());
        Assert.Equal(animals, asked.Skip(animals).Distinct().Count());
    }

    [Fact]
    public void UnpaidPackStaysBlocked()
    {
        Launch();
        Unlock();
        // Without payment the output is exactly the click log and the purchase failure, with its
        // reason.
        Assert.Matches("^Analytics ClickInappPack1\nOnPurchaseFailed Reason = \\w+\n$", Do("tap Buy", "wait 0.1"));
        Assert.True(PackBlocked());
    }

    [Fact]
    public void PaidPackIsUnblocked()
    {
        Launch();
        Unlock();
        // Set after Launch and before the tap, so only this purchase is paid.
        UnityPurchasing.testPays = true;
        Assert.DoesNotContain("OnPurchaseFailed", Do("tap Buy", "wait 0.1"));
        Assert.False(PackBlocked());
    }

    [Fact]
    public void PackWithAReceiptIsUnblockedAtLaunch()
    {
        // The receipt is added before Launch so that the launch finds it.
        UnityPurchasing.testReceipts.Add(Scene.packId);
        Launch();
        Assert.False(PackBlocked());
    }

    [Fact]
    public void LayoutFollowsTheScreenTurnedAndBack()
    {
        Launch();
        Do("wait 0.2", "screen 1920 1080", "tap ZooTab", "tap Parents");
        Transform zoo = Program.Find("Lion").transform.parent, menu = Program.Find("ToddlerMenu").transform, tabs = Program.Find("Tabs").transform;
        GridLayoutGroup table = zoo.GetComponent<GridLayoutGroup>();
        // In landscape, cell = (1080 - 120 - 237.6) / 3 = 240.8, where 237.6 is 0.22 × 1080; the
        // pack button gets the same size.
        float cell = (1080 - 120 - 0.22f * 1080) / 3;
        Assert.Equal(3, table.constraintCount);
        Assert.Equal(Vector2.one * cell, table.cellSize);
        Assert.Equal(Vector2.one * cell, ((RectTransform)Program.Find("Pack").transform).sizeDelta);
        Assert.Equal(new[] { 0, 0.2161823f, 1, 1 }, Anchors(zoo));
        Assert.Equal(new[] { 0.1997481f, 0.2161823f, 0.8015007f, 1 }, Anchors(menu));
        Assert.Equal(new[] { 0.1997481f, 0, 0.8015007f, 0.2135156f }, Anchors(tabs));
        Assert.Equal(new[] { 0.2265372f, 0.06660277f, 0.7764629f, 0.9350001f }, Anchors(GameData.In.inputPanel));
        AssertSizesFollowTheirPanels();

        // Turning back to portrait restores four columns, cells of 320 by 412.4, the menu on the
        // same anchors as the zoo, and the tabs across the whole bottom.
        Do("screen 1080 1920");
        Assert.Equal(4, table.constraintCount);
        Assert.Equal(new Vector2(320, (1920 - 0.12f * 1920 - 40) / 4), table.cellSize);
        Assert.Equal(new[] { 0, 0.1203592f, 1, 1 }, Anchors(zoo));
        Assert.Equal(Anchors(zoo), Anchors(menu));
        Assert.Equal(new[] { 0, 0, 1, 0.1203592f }, Anchors(tabs));
        Assert.Equal(new[] { 0.075f, 0.187f, 0.9250001f, 0.811f }, Anchors(GameData.In.inputPanel));
        AssertSizesFollowTheirPanels();
    }
}
