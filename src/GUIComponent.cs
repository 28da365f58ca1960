/// <summary>
/// Base for drawable elements; containers call Render on their children to draw them.
/// </summary>
public abstract class GUIComponent
{

    public abstract void Render();
}
