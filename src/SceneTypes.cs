/// <summary>
/// The kinds of scene an ad is shown in; the event counters are kept per scene kind.
/// </summary>
public enum SceneTypes
{
    MainMenu,
    SelectionScene,
    Gameplay,
    FinishScene
}
