/// <summary>
/// The props panel of the game scene. GameConsole_pre holds it in SlotPropPanel and calls nothing
/// on it.
/// </summary>
public class PropPanel_pre : ViewBase
{
}
