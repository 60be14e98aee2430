// Stand-in for the EZGUI library: UITextField, a text entry box; what is typed is its Text.

public class UITextField : AutoSpriteControlBase
{
}
