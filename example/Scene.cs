// The game's scene built in code, as Unity would load it from the scene file: objects,
// components, serialized fields (private ones set by reflection) and button listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Integration;
using UI;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public const string packId = "pack1";

    private static readonly string[] languages = { "German", "Russian", "English" };

    /// <summary>
    /// The parent must not be null, since its transform is read. Objects without a parent are made
    /// with the GameObject constructor instead.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, bool active = true) => new GameObject(name, parent.transform, active);

    /// <summary>
    /// Only the anchors are set and the offsets stay zero, so the rect is exactly that fraction of
    /// the parent. On a 1920-high screen, y anchors 0 and 0.1203592 give the tab bar about 231
    /// pixels.
    /// </summary>
    private static RectTransform Place(GameObject o, float xMin, float yMin, float xMax, float yMax)
    {
        RectTransform rect = (RectTransform)o.transform;
        rect.anchorMin = new Vector2(xMin, yMin);
        rect.anchorMax = new Vector2(xMax, yMax);
        return rect;
    }

    private static RectTransform Stretch(GameObject o) => Place(o, 0, 0, 1, 1);

    /// <summary>
    /// Without a sprite name the image is blank. A name whose file is missing also leaves sprite
    /// null, because Resources.Load returns null for it.
    /// </summary>
    private static Image Picture(GameObject o, string sprite = null)
    {
        Image image = o.AddComponent<Image>();
        image.sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return image;
    }

    /// <summary>
    /// Listeners are added in argument order, so the multicast onClick runs them in that order. On
    /// Buy, for example, the analytics event goes out before the purchase starts.
    /// </summary>
    private static Button Click(GameObject o, params Action[] listeners)
    {
        Button button = o.AddComponent<Button>();
        foreach (Action listener in listeners) button.onClick += listener;
        return button;
    }

    private static Text Label(GameObject o, string name) => Make(name, o).AddComponent<Text>();

    /// <summary>
    /// Writes a private instance field by name. A misspelled or public field name makes GetField
    /// return null, and SetValue then throws a NullReferenceException.
    /// </summary>
    private static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    private static GridLayoutGroup Grid(GameObject o, int columns, int padding, int spacing)
    {
        GridLayoutGroup grid = o.AddComponent<GridLayoutGroup>();
        grid.constraintCount = columns;
        grid.padding = new RectOffset { left = padding, right = padding, top = padding, bottom = padding };
        grid.spacing = Vector2.one * spacing;
        return grid;
    }

    public static GameObject Build()
    {
        // The canvas has no parent, so it is the root that Load receives, and its position is the
        // screen centre.
        GameObject canvas = new GameObject("Canvas");
        GameObject managers = Make("Managers", canvas);
        GameData data = managers.AddComponent<GameData>();
        data.canvas = canvas.AddComponent<Canvas>();
        managers.AddComponent<Language>();
        DataPictures dataPictures = managers.AddComponent<DataPictures>();
        AnalyticsManager analytics = managers.AddComponent<AnalyticsManager>();
        data.Sound = managers.AddComponent<AudioSource>();
        BehaviorPanelRateUI rate = managers.AddComponent<BehaviorPanelRateUI>();
        PurchasesUnityIAP purchases = managers.AddComponent<PurchasesUnityIAP>();

        string[][] categories = { new[] { "Home", "Cat", "Dog" }, new[] { "Zoo", "Lion", "Monkey" }, new[] { "Farm", "Cow", "Sheep" }, new[] { "Forest", "Fox", "Hedgehog" } };
        var tables = new List<BehaviorMenuTableUI>();
        foreach (string[] category in categories)
        {
            // Only Home starts visible; the other category pages are built inactive.
            GameObject owner = Make(category[0], canvas, category[0] == "Home");
            Stretch(owner);
            GameObject scroll = Make("Scroll", owner);
            Stretch(scroll);
            GameObject table = Make("Table", scroll);
            Stretch(table);
            Grid(table, 4, 30, 30);
            tables.Add(table.AddComponent<BehaviorMenuTableUI>());
            foreach (string animal in category.Skip(1))
            {
                Picture(Make(animal, table), animal + "/0").gameObject.AddComponent<BehaviorPictureUI>();
            }
        }

        GameObject tabs = Make("Tabs", canvas);
        Place(tabs, 0, 0, 1, 0.1203592f);
        data.allLowerButtons = new Image[categories.Length];
        for (int i = 0; i < categories.Length; i++)
        {
            // Copied into a local made inside the loop so that each tab's lambda keeps its own
            // name, PressTab1 to PressTab4. Capturing i itself would give every lambda the final
            // value of the shared loop variable.
            string pressTab = "PressTab" + (i + 1);
            GameObject tab = Make(categories[i][0] + "Tab", tabs);
            // Each tab takes a quarter of the bar: Farm, with i = 2, spans 0.5 to 0.75 of the
            // width.
            Place(tab, i / 4f, 0, (i + 1) / 4f, 1);
            // Only the first tab looks active, matching Home being the only page shown at the
            // start.
            data.allLowerButtons[i] = Picture(tab, i == 0 ? "Tabs/Active" : "Tabs/Basic");
            BehaviorCategoryUI behavior = tab.AddComponent<BehaviorCategoryUI>();
            // The category pages are canvas children 1 to 4, and GetChild(i + 1) skips Managers at
            // child 0. Adding a canvas child before the pages would hand the tabs the wrong pages.
            behavior.categoryOwner = canvas.transform.GetChild(i + 1).gameObject;
            behavior.basicState = Resources.Load<Sprite>("Tabs/Basic");
            behavior.activeState = Resources.Load<Sprite>("Tabs/Active");
            Click(tab, behavior.BehaviorButton, () => analytics.OnClick_SendEvent(pressTab));
        }

        // Made without a parent so that the Parents listener can refer to it. It joins the canvas
        // at the SetParent below, which places it after Parents in the child order.
        GameObject toddlerMenu = new GameObject("ToddlerMenu");
        GameObject parents = Make("Parents", canvas);
        Place(parents, 0.85f, 0.95f, 1, 1);
        Click(parents, () => toddlerMenu.SetActive(true));

        toddlerMenu.transform.SetParent(canvas.transform);
        Place(toddlerMenu, 0, 0.1203592f, 1, 1);
        toddlerMenu.AddComponent<FixLoadCPUToddlerMenu>();
        GameObject close = Make("Close", toddlerMenu);
        Place(close, 0.85f, 0.92f, 1, 1);
        Click(close, () => toddlerMenu.SetActive(false));

        GameObject content = Make("Content", toddlerMenu);
        // Both y anchors are 1, so Content has full width but zero height at the top edge of the
        // menu. Any height must come from its offsets.
        Place(content, 0, 1, 1, 1);
        Animator animator = content.AddComponent<Animator>();
        animator.enabled = false;
        BehaviourScrollToTopAnimation scrollToTop = content.AddComponent<BehaviourScrollToTopAnimation>();
        Set(scrollToTop, "scrollOnTopAnimator", animator);
        InitializationLanguageMenu menuTexts = content.AddComponent<InitializationLanguageMenu>();

        GameObject dropdownObject = Make("Dropdown", content);
        Place(dropdownObject, 0.1f, 0.9f, 0.9f, 0.95f);
        Dropdown dropdown = dropdownObject.AddComponent<Dropdown>();
        // Option indexes follow the languages array: 0 is German, 1 Russian and 2 English.
        dropdown.options = languages.Select(language => new Dropdown.OptionData { text = language }).ToList();
        BehaviorDropdownUI dropdownUI = dropdownObject.AddComponent<BehaviorDropdownUI>();
        // The new index is dropped; the listener only calls SetLanguage.
        dropdown.onValueChanged += index => dropdownUI.SetLanguage();
        // Built inactive, so its Content and Item children are not active in the hierarchy: Find
        // skips them and look does not print them.
        GameObject template = Make("Template", dropdownObject, false);
        dropdownUI.tamplate = (RectTransform)template.transform;
        dropdownUI.content = (RectTransform)Make("Content", template).transform;
        dropdownUI.item = (RectTransform)Make("Item", dropdownUI.content.gameObject).transform;

        GameObject languageButtons = Make("Languages", content);
        Place(languageButtons, 0.1f, 0.8f, 0.9f, 0.88f);
        BehaviorLanguageSelection selection = languageButtons.AddComponent<BehaviorLanguageSelection>();
        var languageItems = new List<LanguageItemUI>();
        foreach (string language in languages)
        {
            GameObject button = Make(language, languageButtons);
            // Count is read before the item is added, so it equals the button's index. German
            // spans 0 to 1/3 of the row, Russian 1/3 to 2/3, and English 2/3 to 1.
            Place(button, languageItems.Count / 3f, 0, (languageItems.Count + 1) / 3f, 1);
            Picture(button);
            Click(button, () => selection.OnClick_SetLanguage(language));
            GameObject frame = Make("Frame", button);
            Stretch(frame);
            languageItems.Add(new LanguageItemUI { Language = language, FrameImage = Picture(frame) });
        }
        Set(selection, "languageItemsList", languageItems);

        GameObject writeUs = Make("WriteUs", content);
        Place(writeUs, 0.1f, 0.72f, 0.9f, 0.78f);
        Click(writeUs, writeUs.AddComponent<WriteUs>().SendEmail);
        GameObject guessButton = Make("Guess", content);
        Place(guessButton, 0.1f, 0.64f, 0.9f, 0.7f);
        // The Guess panel is made without a parent and inactive so that the Guess button's
        // listener can capture it. It joins the canvas further down. The button, also named Guess,
        // sits inside the toddler menu, which comes before the panel in hierarchy order. So Find
        // and tap Guess pick the button whenever the menu is open.
        GameObject guess = new GameObject("Guess", null, false);
        Click(guessButton, () => guess.SetActive(true));
        GameObject buy = Make("Buy", content);
        Place(buy, 0.1f, 0.56f, 0.9f, 0.62f);
        Click(buy, () => analytics.OnClick_SendEvent("ClickInappPack1"), () => purchases.InitiatePurchase(packId));
        GameObject pack = Make("Pack", content);
        // The min and max anchors meet at one point, so Pack gets zero size from its anchors.
        Place(pack, 0.5f, 0.42f, 0.5f, 0.42f);
        Picture(pack);
        // The button is turned off at once, so tap calls no listener on Pack and look lists it as
        // button off.
        Click(pack).enabled = false;
        foreach (string cover in new[] { "Lock", "Shade" }) Stretch(Picture(Make(cover, pack)).gameObject);
        purchases.blockContent = pack.transform;
        purchases.productID = packId;
        // Category1 goes under Content and Category2 to Category7 under Pack. With the two labels
        // below, nine Text entries are appended to allMenuTexts in this order.
        for (int i = 1; i <= 7; i++) menuTexts.allMenuTexts.Add(Label(i == 1 ? content : pack, "Category" + i));
        menuTexts.allMenuTexts.Add(Label(languageButtons, "Label"));
        menuTexts.allMenuTexts.Add(Label(guessButton, "Label"));
        foreach (BehaviorMenuTableUI table in tables)
        {
            table.anchorButtonsHorizantal = (RectTransform)tabs.transform;
            table.tolderMenu = (RectTransform)toddlerMenu.transform;
            table.tolderContent = (RectTransform)content.transform;
            table.sizePictures = new[] { (RectTransform)pack.transform };
        }

        GameObject lockPanel = Make("Lock", toddlerMenu);
        data.inputPanel = Place(lockPanel, 0.075f, 0.187f, 0.9250001f, 0.811f);
        Locking locking = lockPanel.AddComponent<Locking>();
        GameObject question = Make("Question", lockPanel);
        Place(question, 0, 0.75f, 1, 1);
        locking.question = question.AddComponent<Text>();
        GameObject numbers = Make("Numbers", lockPanel);
        Place(numbers, 0, 0, 1, 0.7f);
        Grid(numbers, 3, 10, 10);
        numbers.AddComponent<BehavoirTableInputUI>();
        locking.parentPanelInput = numbers.transform;
        Set(locking, "behaviourScrollToTopAnimation", scrollToTop);
        // number is declared in the loop body, so each digit's listener passes its own Image. The
        // digits 1 to 9 fill a three-column grid.
        for (int i = 1; i <= 9; i++)
        {
            Image number = Picture(Make(i.ToString(), numbers));
            Click(number.gameObject, () => locking.InputNumber(number));
        }

        GameObject picture = Make("Picture", canvas, false);
        Stretch(picture);
        data.Picture = Picture(picture);
        picture.AddComponent<MovePictureUI>().speedMove = 0.05f;

        // Parented after Picture, so the Guess panel comes later in the canvas's child order and
        // in Walk.
        guess.transform.SetParent(canvas.transform);
        Stretch(guess);
        GameObject guessTable = Make("Table", guess);
        Stretch(guessTable);
        Grid(guessTable, 2, 20, 0);
        guessTable.AddComponent<BehaviorTableUI>();
        GameGuessPicture game = guessTable.AddComponent<GameGuessPicture>();
        MoveRightPictureUI move = guessTable.AddComponent<MoveRightPictureUI>();
        move.speedMove = 2;
        move.speedIncrease = 0.05f;
        move.speedDecrease = 0.05f;
        game.picturesGame = new List<Image>();
        for (int i = 1; i <= 4; i++)
        {
            Image choice = Picture(Make("Choice" + i, guessTable));
            Click(choice.gameObject, () => game.CheckRightPicture(choice));
            game.picturesGame.Add(choice);
        }
        GameObject blueScreen = Make("BlueScreen", guess);
        Stretch(blueScreen);
        data.blueScreen = Picture(blueScreen);
        GameObject back = Make("Back", guess);
        Place(back, 0, 0.95f, 0.15f, 1);
        Click(back, () => guess.SetActive(false));

        GameObject ratePanel = Make("RatePanel", canvas, false);
        Stretch(ratePanel);
        Click(Make("Rate", ratePanel), rate.OnClickRate);
        Click(Make("Close", ratePanel), () => ratePanel.SetActive(false));
        rate.panelRate = ratePanel;

        // Only animals whose amountSounds value is 4 get picture data. Each entry loads 4 picture
        // variants, 4 sounds, and one word clip and one question clip per language in the
        // languages order. Missing files leave null elements.
        foreach (string animal in categories.SelectMany(category => category.Skip(1)).Where(animal => data.amountSounds[animal] == 4))
        {
            dataPictures.listPictures.Add(new DataPictures.Picture
            {
                keyName = animal,
                variantsPictures = Enumerable.Range(0, 4).Select(i => Resources.Load<Sprite>(animal + "/" + i)).ToArray(),
                sounds = Enumerable.Range(0, 4).Select(i => Resources.Load<AudioClip>(animal + "/Sound/" + i)).ToArray(),
                soundWordLanguage = languages.Select(language => Resources.Load<AudioClip>(animal + "/Word/" + language)).ToArray(),
                voiceQuestionLanguage = languages.Select(language => Resources.Load<AudioClip>(animal + "/Question/" + language)).ToList()
            });
        }
        return canvas;
    }
}
