/// <summary>
/// A panel of the menu: Init wires it once at start; Show and Hide open and close it.
/// </summary>
public class ViewPanel : SDKComponent
{
    public virtual void Init()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
