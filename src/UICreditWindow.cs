/// <summary>
/// Subclasses UIWindow without adding members, so all of its behaviour comes from UIWindow.
/// </summary>
public class UICreditWindow : UIWindow
{
}
