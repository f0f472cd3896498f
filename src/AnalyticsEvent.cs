/// <summary>
/// Enumerates event identifiers: app start, four tab presses, four animal-tab presses, two screen
/// actions, and three in-app pack clicks and successes.
/// </summary>
public enum AnalyticsEvent
{
    Appstart,
    PressTab1,
    PressTab2,
    PressTab3,
    PressTab4,
    PressAnimalTab1Index,
    PressAnimalTab2Index,
    PressAnimalTab3Index,
    PressAnimalTab4Index,
    OpenToddlerHeroHud,
    ReadMoreStory,
    ClickInappPack1,
    ClickInappPack2,
    ClickInappPack3,
    InappSuccessPack1,
    InappSuccessPack2,
    InappSuccessPack3,
}
